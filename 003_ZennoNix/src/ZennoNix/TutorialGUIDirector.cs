namespace ZennoNix
{
	using System;
	using iGUI;
	using IxleNor;
	using ZennoNix;


	/// <summary>
	/// Tutorial GUI director.
	/// </summary>
	public class TutorialGUIDirector
	{
		/// <summary>
		/// Occurs when one of sections was clicked. Passed paramter is index of clicked section.
		/// </summary>
		public event Action<int> SectionClicked;
		/// <summary>
		/// Occurs when the close of info screen was clicked.
		/// </summary>
		public event Action CloseInfoScreenClicked;
		/// <summary>
		/// Occurs when the continue of info screen was clicked.
		/// </summary>
		public event Action ContinueInfoScreenClicked;


		IDialogDisplay m_dialogDisplay;

		CachedWindowController<iGUISmartPrefab_InformationPopup> infoScreen;
		CachedWindowController<iGUISmartPrefab_TutorialPopup> tutorialScreen;


		/// <summary>
		/// Initializes a new instance of the <see cref="ZennoNix.TutorialGUIDirector"/> class.
		/// </summary>
		/// <param name="dialogDisplay">Display.</param>
		public TutorialGUIDirector(IDialogDisplay dialogDisplay)
		{
			Debug.Assert(dialogDisplay != null);

			m_dialogDisplay = dialogDisplay;

			Init();
		}


		void Init()
		{
			// Both screens are built once here and their dialog events are wired only once, so
			// each Show and Hide reuses the same cached dialogs and handlers.
			tutorialScreen = new CachedWindowController<iGUISmartPrefab_TutorialPopup>(m_dialogDisplay);
			// Forwards the clicked section index unchanged; nothing happens when nobody has
			// subscribed to SectionClicked.
			tutorialScreen.Dialog.TutorialSectionClicked += (index) =>
			{
				if (SectionClicked != null)
				{
					SectionClicked(index);
				}
			};

			infoScreen = new CachedWindowController<iGUISmartPrefab_InformationPopup>(m_dialogDisplay);
			// Dismissing the information popup counts as the close action, which is separate from
			// its button.
			infoScreen.Dialog.Dismissed += (dialog) =>
			{
				if (CloseInfoScreenClicked != null)
				{
					CloseInfoScreenClicked();
				}
			};
			// The popup's button is the continue action, so a listener can advance to the next
			// page without the popup closing.
			infoScreen.Dialog.ButtonClicked += (dialog) =>
			{
				if (ContinueInfoScreenClicked != null)
				{
					ContinueInfoScreenClicked();
				}
			};
		}


		/// <summary>
		/// Shows information screen.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="description">Description.</param>
		/// <param name="infoAsset">Info asset.</param>
		public void ShowInfo(string title, string description, Catalog.XMLModel.Asset infoAsset)
		{
			// The tutorial list is hidden before the popup is shown, so only one of the two
			// screens is visible at a time.
			tutorialScreen.Hide();
			infoScreen.Show();

			// Content is set after Show, through the same path that later pages use.
			ChangeInfo(title, description, infoAsset);
		}


		/// <summary>
		/// Changes information.
		/// </summary>
		/// <param name="title">New title</param>
		/// <param name="description">New description</param>
		/// <param name="infoAsset">New information asset.</param>
		public void ChangeInfo(string title, string description, Catalog.XMLModel.Asset infoAsset)
		{
			infoScreen.Dialog.SetTitle(title);
			infoScreen.Dialog.SetDescription(description);
			infoScreen.Dialog.SetIcon(infoAsset);
		}


		/// <summary>
		/// Hides information.
		/// </summary>
		public void HideInfo()
		{
			infoScreen.Hide();
		}


		/// <summary>
		/// Shows tutorial screen with sections.
		/// </summary>
		public void ShowTutorial()
		{
			tutorialScreen.Show();
		}
	}
}
