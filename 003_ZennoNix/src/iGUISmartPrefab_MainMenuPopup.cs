/*
 * In-game main menu dialog. Each button click raises a named event and then plays the click sound,
 * because InitActions registers the handlers before InitClicks adds the sound. The popup
 * subscribes its own handlers to the music, sound, reel, sign-out and about events, while Buy and
 * Help are left to outside subscribers. Update re-syncs the on/off check images every frame from
 * AudioManager and PrefsManager, so changes made elsewhere also show. DialogDisplay must be set
 * before the about popup is first opened.
 */
using System;
using iGUI;
using ZennoNix;
using UnityEngine;

public class iGUISmartPrefab_MainMenuPopup : SmartObjectBase, IDialog, IDismissableDialog
{
    public event Action<IDismissableDialog> Dismissed;

	[HideInInspector] public iGUIPanel MainMenuPopup;
	[HideInInspector] public iGUIButton mainSignButton;
	[HideInInspector] public iGUILabel mainSignButtonLabel;
	[HideInInspector] public iGUIImage mainSoundButtonCheckImageOff;
	[HideInInspector] public iGUIImage mainSoundButtonCheckImageOn;
	[HideInInspector] public iGUIImage mainMusicButtonCheckImageOff;
	[HideInInspector] public iGUIImage mainMusicButtonCheckImageOn;
	[HideInInspector] public iGUIButton mainReturnButton;
	[HideInInspector] public iGUIButton mainAboutButton;
	[HideInInspector] public iGUIButton mainBuyButton;
	[HideInInspector] public iGUIButton mainMusicButton;
	[HideInInspector] public iGUIButton mainSoundButton;
	[HideInInspector] public iGUIButton mainHelpButton;
	[HideInInspector] public iGUIContainer signOutButtonContainer;
	[HideInInspector] public iGUIImage mainReelButtonCheckImageOff;
	[HideInInspector] public iGUIImage mainReelButtonCheckImageOn;
	[HideInInspector] public iGUIButton mainReelButton;
	[HideInInspector] public iGUIContainer reelButtonContainer;

	public event Action AboutClicked;
	public event Action BuyClicked;
	public event Action SignClicked;
	public event Action ReelClicked;
	public event Action MusicClicked;
	public event Action SoundClicked;
	public event Action HelpClicked;

    public iGUIElement GetRootElement()
    {
        return MainMenuPopup;
    }

    public void OnShow()
    {
    }

    public void OnHide()
    {
    }

    /// <summary>
    /// Display used to build the about popup controller; it is read only on the first ShowAbout
    /// call.
    /// </summary>
    public IDialogDisplay DialogDisplay { get; set; }

	void Update()
	{
		UpdateSoundMusicToggles();
		UpdateReelToggles();
	}

	void UpdateSoundMusicToggles()
	{
		// For each on/off image pair, exactly one image is enabled, matching the current flag.
		mainSoundButtonCheckImageOff.enabled = !GameObjectGameSingleton<AudioManager>.GetInstance().IsSoundOn;
		mainSoundButtonCheckImageOn.enabled = GameObjectGameSingleton<AudioManager>.GetInstance().IsSoundOn;
		mainMusicButtonCheckImageOff.enabled = !GameObjectGameSingleton<AudioManager>.GetInstance().IsMusicOn;
		mainMusicButtonCheckImageOn.enabled = GameObjectGameSingleton<AudioManager>.GetInstance().IsMusicOn;
	}

	void UpdateReelToggles()
	{
		mainReelButtonCheckImageOff.enabled = !PrefsManager.IsAutoReelOn;
		mainReelButtonCheckImageOn.enabled = PrefsManager.IsAutoReelOn;
	}

	#region Methods

	protected override void Init()
	{
		// The auto-reel row is removed from the menu, although ToggleReel is still subscribed to
		// ReelClicked below.
		MainMenuPopup.removeElement(reelButtonContainer);

		InitActions();
		InitClicks();
		InitSoundMusicToggle();
		InitFacebookPrompt();
		InitAutoreel();
		InitAbout();
	}

	void InitActions()
	{
		mainReturnButton.clickCallback += mainReturnButton_Click;
		mainAboutButton.clickCallback += mainAboutButton_Click;
		mainBuyButton.clickCallback += mainBuyButton_Click;
		mainSignButton.clickCallback += mainSignButton_Click;
		mainMusicButton.clickCallback += mainMusicButton_Click;
		mainSoundButton.clickCallback += mainSoundButton_Click;
		mainHelpButton.clickCallback += mainHelpButton_Click;
	}

	void InitClicks()
	{
		mainReturnButton.clickCallback += PlayClickSound;
		mainAboutButton.clickCallback += PlayClickSound;
		mainBuyButton.clickCallback += PlayClickSound;
		mainSignButton.clickCallback += PlayClickSound;
		mainMusicButton.clickCallback += PlayClickSound;
		mainSoundButton.clickCallback += PlayClickSound;
		mainHelpButton.clickCallback += PlayClickSound;
	}

	void InitSoundMusicToggle()
	{
		MusicClicked += ToggleMusic;
		SoundClicked += ToggleSound;
	}

	void InitFacebookPrompt()
	{
		SignClicked += Logout;
	}

	void InitAbout() {
		AboutClicked += ShowAbout;
	}

	void InitAutoreel() {
		ReelClicked += ToggleReel;
	}

    #endregion


	/// <summary>
	/// Shared raise helper that skips the call when the event has no subscribers, for example
	/// BuyClicked when nobody outside has subscribed.
	/// </summary>
	void RaiseActionEvent(Action action)
	{
		if (action != null)
		{
			action();
		}
	}

    #region Handlers
    /// <summary>
    /// Close this window
    /// </summary>
    /// <param name="caller"></param>
	void mainReturnButton_Click(iGUIElement caller)
	{
	    // Return only raises Dismissed; the subscriber does the actual closing.
	    if (Dismissed != null)
	    {
	        Dismissed(this);
	    }
	}

	void mainAboutButton_Click(iGUIElement caller)
	{
		RaiseActionEvent(AboutClicked);
	}

	void mainBuyButton_Click(iGUIElement caller)
	{
		RaiseActionEvent(BuyClicked);
	}

	void mainReelButton_Click(iGUIElement caller)
	{
		RaiseActionEvent(ReelClicked);
	}

	void mainSignButton_Click(iGUIElement caller)
	{
		RaiseActionEvent(SignClicked);
	}

	void mainMusicButton_Click(iGUIElement caller)
	{
		RaiseActionEvent(MusicClicked);
	}

	void mainSoundButton_Click(iGUIElement caller)
	{
		RaiseActionEvent(SoundClicked);
	}

	void mainHelpButton_Click(iGUIElement caller)
	{
		RaiseActionEvent(HelpClicked);
	}

	private void PlayClickSound(iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
    #endregion

    void ToggleSound()
    {
        // Flips the live AudioManager flag, then saves the new value to PrefsManager so the two
        // stay in agreement.
        GameObjectGameSingleton<AudioManager>.GetInstance().IsSoundOn = !GameObjectGameSingleton<AudioManager>.GetInstance().IsSoundOn;
        PrefsManager.IsSoundOn = GameObjectGameSingleton<AudioManager>.GetInstance().IsSoundOn;
	}

	void ToggleMusic()
	{
		// Same pattern as ToggleSound, applied to music.
		GameObjectGameSingleton<AudioManager>.GetInstance().IsMusicOn = !GameObjectGameSingleton<AudioManager>.GetInstance().IsMusicOn;
		PrefsManager.IsMusicOn = GameObjectGameSingleton<AudioManager>.GetInstance().IsMusicOn;
	}

	void ToggleReel()
	{
		// Only the preference changes; UpdateReelToggles picks up the new value on the next frame.
		PrefsManager.IsAutoReelOn =! PrefsManager.IsAutoReelOn;
	}

	void Logout()
	{
		// The root element is made passive before logout starts; the login level is loaded only
		// from Logout's completion callback.
		GetRootElement().passive = true;

	    GameObjectGameSingleton<UserSessionManager>.GetInstance().Logout(() =>
	    {
            SceneLoader.LoadLoginLevel();
	    });
	}
    

    /// <summary>
    /// Created on the first ShowAbout call and reused after that, so later changes to DialogDisplay
    /// do not affect it.
    /// </summary>
    PopupController<iGUISmartPrefab_AboutPopup> m_amoutPopup;
    public void ShowAbout()
    {
        if(m_amoutPopup == null)
            m_amoutPopup = new PopupController<iGUISmartPrefab_AboutPopup>(DialogDisplay);
        m_amoutPopup.Show();
    }
}
