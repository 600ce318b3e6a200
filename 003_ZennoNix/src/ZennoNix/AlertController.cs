using IxleNor;

namespace ZennoNix
{
	/// <summary>
	/// A dialog controller that registers its dialog with the display as an alert rather than as a
	/// popup or window.
	/// </summary>
	public class AlertController<T> : NonCachedDialogController<T> where T : SmartObjectBase, iGUI.IDismissableDialog
	{
		/// <summary>
		/// Initializes new instance of AlertController object
		/// </summary>
		/// <param name='dialogDisplay'>
		/// can be SimpleDialogDisplayImpl from other side if single GUI dialog need to control over whole screen, or can be DialogDisplayImpl for more complex GUI windows overlaping
		/// </param>
		public AlertController(iGUI.IDialogDisplay dialogDisplay) : base(dialogDisplay)
		{
		}
		
		protected override void ShowDialogInDialogDisplay()
		{
			// With a null display the dialog is not registered with any display.
			if(m_dialogDisplay != null)
				m_dialogDisplay.ShowAlert(m_dialog);
		}
	}
}
