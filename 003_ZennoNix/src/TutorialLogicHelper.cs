using IxleNor;
using ZennoNix;
using ZennoNix.Catalog;


/// <summary>
/// Tutorial manager.
/// </summary>
public class TutorialLogicHelper
{
	#region Logger
	static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(TutorialLogicHelper));
	#endregion


	/// <summary>
	/// Sets the GUI director.
	/// </summary>
	/// <param name="guiDirector">GUI director</param>
	public void SetGUIDirector(TutorialGUIDirector guiDirector)
	{
		// The director may be set only once; a second call would subscribe these handlers twice
		// and each click would then be handled twice.
		Debug.Assert(guiDirector != null && m_guiDirector == null);

		m_guiDirector = guiDirector;
		m_guiDirector.SectionClicked += OnSectionClicked;
		m_guiDirector.CloseInfoScreenClicked += OnCloseInfoClicked;
		m_guiDirector.ContinueInfoScreenClicked += OnContinueInfoScreenClicked;
	}


	/// <summary>
	/// Resets tutorial state.
	/// </summary>
	public void Reset()
	{
	}


	TutorialGUIDirector m_guiDirector;
	string m_id;

	int m_tutorialSectionIndex = -1;
	int m_tutorialSubSectionIndex = -1;


	/// <summary>
	/// Initializes a new instance of the <see cref="TutorialLogicHelper"/> class.
	/// </summary>
	/// <param name="id">Identifier</param>
	public TutorialLogicHelper (string id)
	{
		m_id = id;
		LOG.Debug("TutorialLogicHelper started: " + m_id);
	}


	/// <summary>
	/// Call if button clicked.
	/// </summary>
	public void OnTutorialClicked()
	{
		m_guiDirector.ShowTutorial ();
	}


	void OnSectionClicked(int index)
	{
		// Choosing a section always restarts at its first page, index 0.
		m_tutorialSectionIndex = index;
		m_tutorialSubSectionIndex = 0;

		LOG.Debug("OnSectionClicked: " + index);
        var tutorialSection = CatalogManager.Shared.TutorialManager.GetTutorialSection(index);
		// Assumes each section has at least one quest, since Quests[0] is read without a check.
		var quest = tutorialSection.Quests[0];
        m_guiDirector.ShowInfo(quest.XmlModel.Name, quest.XmlModel.Description, quest.XmlModel.Picture);
	}


	void OnCloseInfoClicked()
	{
		m_guiDirector.ShowTutorial();
	}


	/// <summary>
	/// Advances through the quests of the current section; this relies on OnSectionClicked having
	/// set the section index first.
	/// </summary>
	void OnContinueInfoScreenClicked()
	{
        var tutorialSection = CatalogManager.Shared.TutorialManager.GetTutorialSection(m_tutorialSectionIndex);
		// The pre-increment moves to the next page. With 3 quests, indexes 1 and 2 are shown, and
		// reaching 3 returns to the section list.
		if (++m_tutorialSubSectionIndex == tutorialSection.Quests.Length)
		{
			// We processed and displayed all sections
			m_guiDirector.HideInfo();
			m_guiDirector.ShowTutorial();
		}
		else
		{
			var quest = tutorialSection.Quests[m_tutorialSubSectionIndex];
        	m_guiDirector.ChangeInfo(quest.XmlModel.Name, quest.XmlModel.Description, quest.XmlModel.Picture);
		}
	}
}
