using System;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog;

/// <summary>
/// The tutorial window: one button for each tutorial section of the catalog, in catalog order.
/// A section button raises TutorialSectionClicked with the section's index; the cross raises
/// Dismissed. The window does not hide itself.
/// </summary>
public class iGUISmartPrefab_TutorialPopup : SmartObjectBase, IDialog, IDismissableDialog
{
	private const float _sectionButtonHeight = 40f;
	private const float _distanceBetweenSections = 10f;

	[HideInInspector]
	public iGUIPanel tutorialPopup;
	[HideInInspector]
	public iGUIButton crossButton;
	[HideInInspector]
	public iGUIContainer sectionsGizmo;

	public event Action<IDismissableDialog> Dismissed;

	/// <summary>
	/// The index is the section's position in the catalog, as TutorialManager.GetTutorialSection
	/// takes it.
	/// </summary>
	public event Action<int> TutorialSectionClicked;

	public iGUIElement GetRootElement()
	{
		return tutorialPopup;
	}

	public void OnShow()
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.OtherPopups);
	}

	public void OnHide()
	{
	}

	/// <summary>
	/// The section buttons are made once, so the catalog must be loaded before the window is
	/// created.
	/// </summary>
	protected override void Init()
	{
		crossButton.clickCallback += crossButton_Click;

		TutorialSection[] sections = CatalogManager.Shared.TutorialManager.GetAllTutorialSections();
		for (int i = 0; i < sections.Length; i++)
		{
			SmartPrefab<iGUISmartPrefab_ButtonBigObject> button = SmartPrefab<iGUISmartPrefab_ButtonBigObject>.Create(sectionsGizmo);
			// The height is set first, since the layout helper spaces the buttons by it.
			button.GuiElement.setHeight(_sectionButtonHeight);
			button.GuiElement.setPositionAndSize(
				GUIHelper.GetPositionFromGizmo(sectionsGizmo, button.GuiElement, sections.Length, _distanceBetweenSections, false, false)[i]);
			button.Script.SetLabel(sections[i].XmlModel.Title);

			int sectionIndex = i;
			button.Script.SetClickAction(() => OnSectionClicked(sectionIndex));
		}
	}

	void OnSectionClicked(int sectionIndex)
	{
		if (TutorialSectionClicked != null)
		{
			TutorialSectionClicked(sectionIndex);
		}
	}

	void crossButton_Click(iGUIElement caller)
	{
		if (Dismissed != null)
		{
			Dismissed(this);
		}
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
}
