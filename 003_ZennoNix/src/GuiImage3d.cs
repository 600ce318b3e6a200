/*
 * Keeps a clickable image centred on a world position, which callers may change through Position.
 * The image is hidden while that point projects off screen or while Visible is false. Create sizes
 * the image to its texture, routes its click callback to the Clicked event and places it once.
 * Each LateUpdate reprojects the point and moves the image only when the screen point has changed.
 * Destroy removes the image from its parent and clears Image.
 */
using UnityEngine;
using iGUI;
using IxleNor;

public class GuiImage3d : MonoBehaviour
{
    private iGUIContainer m_container;

    public System.Action<GuiImage3d> Clicked;
    private Vector2 m_offset;
    /// <summary>
    /// Last projected screen point. It lets UpdatePosition skip work while the camera and Position
    /// stay still.
    /// </summary>
    private Vector2 m_lastScreenPoint;
    private bool m_outOfScreen;

    public iGUIImage Image { get; private set; }
    public Vector3 Position { get; set; }
    public bool Visible { get; set; }

    public static GuiImage3d Create(iGUIContainer container, Vector3 position, Texture texture)
    {
        iGUIImage image = container.addElement<iGUIImage>();
        image.image = texture;
        image.setPositionAndSize(new Rect(0, 0, texture.width, texture.height));

        GuiImage3d script = image.gameObject.AddComponent<GuiImage3d>();
        script.Image = image;
        script.Position = position;
        script.m_container = container;
        // Integer division applies here: a 65×40 texture gives an offset of (-32, -20).
        script.m_offset = new Vector2(-texture.width / 2, -texture.height / 2);
        script.Image.clickCallback += script.HandleImageClicked;
        script.Visible = true;

        script.LateUpdate();

        return script;
    }

    public void LateUpdate()
    {
        if (Visible)
        {
            UpdatePosition();

            // setEnabled is called only when the wanted state differs from the current one.
            if (!m_outOfScreen && !Image.enabled)
            {
                Image.setEnabled(true);
            }

            if (m_outOfScreen && Image.enabled)
            {
                Image.setEnabled(false);
            }
        }
        else
        {
            if (Image.enabled)
            {
                Image.setEnabled(false);
            }
        }
    }

    private void UpdatePosition()
    {
        Vector2 screenPoint = Camera.main.WorldToGUIPoint(Position);
        // When the point is unchanged, m_outOfScreen keeps its previous value, so visibility stays
        // as it was.
        if (screenPoint != m_lastScreenPoint)
        {
            m_lastScreenPoint = screenPoint;

            // The screen rect includes 0 and excludes Screen.width and Screen.height.
            if (new Rect(0, 0, Screen.width, Screen.height).Contains(screenPoint))
            {
                m_outOfScreen = false;

                Vector2 point = m_container.PointToClient(screenPoint);
                point += m_offset;
                Image.SetPositionFixed(point);
            }
            else
            {
                m_outOfScreen = true;
            }
        }
    }

    public void Destroy()
    {
        DestroyInternal();
    }

    /// <summary>
    /// After the first call Image is null, so a second call does nothing.
    /// </summary>
    private void DestroyInternal()
    {
        if (Image != null)
        {
            Image.RemoveFromParent();
            Image = null;
        }
    }

    private void HandleImageClicked(iGUIElement caller)
    {
        // Clicked is null when nothing has subscribed.
        if (Clicked != null)
        {
            Clicked(this);
        }
    }
}
