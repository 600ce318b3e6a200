/*
 * Shows live fishing bars for fish strength and line tension, plus the line length in feet. The
 * four properties only store values. Update copies them onto the labels and progress bars,
 * switching to red widgets when the fish is aggressive or the tension reaches 1. Show and Hide
 * toggle the whole container.
 */
using UnityEngine;
using ZennoNix;
using iGUI;
using IxleNor;

[iGUIRegisterPrefab("Prefabs/iGUI/iGUIPrefab_FisheryBarsContainer")]
public class iGUISmartPrefab_FishingBarsPanel : SmartObjectBase {

    [HideInInspector]
    public iGUI.iGUIContainer fisheryBarsContainer;

    [HideInInspector]
    public iGUI.iGUIContainer fisheryStrengthPanel;
    [HideInInspector]
    public iGUI.iGUILabel fisheryAggressiveLabel;
    [HideInInspector]
    public iGUI.iGUILabel fisheryStrengthLabel;
    [HideInInspector]
    public iGUI.iGUIProgressBar fisheryStrengthPB;
    [HideInInspector]
    public iGUI.iGUIProgressBar fisheryStrengthPB_Red;

    [HideInInspector]
    public iGUI.iGUIContainer fisheryTensionPanel;
    [HideInInspector]
    public iGUI.iGUILabel fisheryLenghtLabel;
    [HideInInspector]
    public iGUI.iGUILabel fisheryTensionLabel;
    [HideInInspector]
    public iGUI.iGUIProgressBar fisheryTensionPB;
    [HideInInspector]
    public iGUI.iGUIProgressBar fisheryTensionPB_Red;

	private static iGUISmartPrefab_FishingBarsPanel instance;

	private bool m_aggressive;
	private float m_fishStrenght;
	private float m_tension;
	private int m_lineLength;

    /// <summary>
    /// Labels are translated once at init. Later changes only affect which label is enabled.
    /// </summary>
    protected override void Init() {
		fisheryAggressiveLabel.label.text = Localization.Translate("IDS_FISHING_BARS_AGGRESSIVE"); ;
		fisheryStrengthLabel.label.text = Localization.Translate("IDS_FISHING_BARS_STRENGHT");;
		fisheryTensionLabel.label.text = Localization.Translate("IDS_FISHING_BARS_TENSION");;
    }

	/// <summary>
	/// An aggressive fish swaps the strength label and bar for the aggressive label and red bar. A
	/// tension of 1.0 or more swaps in the red tension bar.
	/// </summary>
	public void Update() {
		fisheryAggressiveLabel.enabled = m_aggressive;
		fisheryStrengthLabel.enabled = !m_aggressive;

		fisheryStrengthPB_Red.enabled = m_aggressive;
		fisheryStrengthPB.enabled = !m_aggressive;

		fisheryTensionPB.enabled = (m_tension < 1.0f);
		fisheryTensionPB_Red.enabled = (m_tension >= 1.0f);

		// Values are fractions scaled by the bar's max, floored at 8. For example, with max 100, a
		// strength of 0.5 gives 50 and a strength of 0.02 gives 2, raised to 8.
		fisheryStrengthPB.value = Mathf.Max(8.0f, m_fishStrenght * fisheryStrengthPB.max);
		fisheryStrengthPB_Red.value = Mathf.Max(8.0f, m_fishStrenght * fisheryStrengthPB_Red.max);
		// Both tension bars are scaled by fisheryStrengthPB.max.
		fisheryTensionPB.value = Mathf.Max(8.0f, m_tension * fisheryStrengthPB.max);
		fisheryTensionPB_Red.value = Mathf.Max(8.0f,  m_tension * fisheryStrengthPB.max);
		fisheryLenghtLabel.label.text = m_lineLength.ToString() + " ft";
	}

	public void Hide() {
		this.fisheryBarsContainer.enabled = false;
	}

	public void Show() {
		this.fisheryBarsContainer.enabled = true; 
	}

	/// <summary>
	/// Setting these properties changes nothing on screen until Update next runs.
	/// </summary>
	public bool IsAggressive {
		get {	return m_aggressive;	} 
		set {	m_aggressive = value;	}
	}

	public float FishStrenght {
		get {	return m_fishStrenght;	} 
		set {	m_fishStrenght = value;	}
	}

	public float LineTension {
		get {	return m_tension;	} 
		set {	m_tension = value;	}
	}

	public int LineLength {
		get {	return m_lineLength;	} 
		set {	m_lineLength = value;	}
	}

}
