// Stand-in for the 2D Toolkit (tk2d) plug-in: sprites, sprite collections and collider buttons.
// Written from the game's callers (MOBuildingSlot, tk2dHelper, MapSlicesHelper). Values are held,
// nothing is drawn; a host presses a button with Press().
using System.Linq;
using UnityEngine;

/// <summary>One sprite of a collection. A definition without a name is an empty slot.</summary>
public class tk2dSpriteDefinition
{
    public string name;

    public tk2dSpriteDefinition() { }

    public tk2dSpriteDefinition(string name) { this.name = name; }

    public bool Valid { get { return !string.IsNullOrEmpty(name); } }
}

/// <summary>A sprite collection: its definitions, looked up by index (the sprite id).</summary>
public class tk2dSpriteCollectionData : Object
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    public tk2dSpriteCollectionData() { }

    /// <summary>The index of the first valid definition, or -1 when there is none.</summary>
    public int FirstValidDefinitionIndex
    {
        get
        {
            if (spriteDefinitions == null) return -1;
            for (int i = 0; i < spriteDefinitions.Length; i++)
                if (spriteDefinitions[i] != null && spriteDefinitions[i].Valid) return i;
            return -1;
        }
    }
}

/// <summary>
/// A sprite: which collection and sprite it shows, its tint and its scale. Build() is where the
/// real toolkit remakes the mesh; here there is nothing to make. No collection art is shipped, so
/// a sprite no designer has set up holds an empty collection (no definitions).
/// </summary>
public class tk2dSprite : MonoBehaviour
{
    tk2dSpriteCollectionData m_collection = new tk2dSpriteCollectionData();
    int m_spriteId;
    Color m_color = Color.white;
    Vector3 m_scale = new Vector3(1, 1, 1);

    public tk2dSpriteCollectionData collection
    {
        get { return m_collection; }
        set { m_collection = value; }
    }

    public int spriteId
    {
        get { return m_spriteId; }
        set { m_spriteId = value; }
    }

    public Color color
    {
        get { return m_color; }
        set { m_color = value; }
    }

    public Vector3 scale
    {
        get { return m_scale; }
        set { m_scale = value; }
    }

    /// <summary>A sprite is drawn by a renderer on its object; one is added when first asked for.</summary>
    public new Renderer renderer
    {
        get
        {
            var r = gameObject.GetComponent<Renderer>();
            return r ?? gameObject.AddComponent<Renderer>();
        }
    }

    void Awake()
    {
        if (gameObject.GetComponent<Renderer>() == null) gameObject.AddComponent<Renderer>();
    }

    public void Build() { }
}

/// <summary>
/// A button on a sprite's collider. The sprite names say what the real toolkit shows when up, down
/// and pressed; nothing is shown here. Press() is the host's click.
/// </summary>
public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public string buttonUpSprite;
    public string buttonDownSprite;
    public string buttonPressedSprite;

    public event ButtonHandlerDelegate ButtonPressedEvent;

    /// <summary>
    /// Clicks the button: raises ButtonPressedEvent if the button is enabled and its object is
    /// active, as a click on a hidden collider reaches nothing. Returns whether it was raised.
    /// </summary>
    public bool Press()
    {
        if (!this || !enabled || !gameObject.activeInHierarchy) return false;
        var handler = ButtonPressedEvent;
        if (handler != null) handler(this);
        return true;
    }
}
