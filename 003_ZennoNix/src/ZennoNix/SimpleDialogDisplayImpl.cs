/*
 * Implements IDialogDisplay over one container given at construction. The three show methods have
 * empty bodies, HideDialog removes the dialog's root element from that container, and
 * GetActiveDialog fails an assert and returns null.
 */
using iGUI;

namespace ZennoNix
{
	public class SimpleDialogDisplayImpl : iGUI.IDialogDisplay
	{
		private iGUIContainer m_container;
		
		public SimpleDialogDisplayImpl(iGUIContainer container)
		{
			m_container = container;
		}
		
		public void ShowWindow(IDialog windowToShow)
		{
		}
		
		public void ShowPopup(IDialog dialogToShow)
		{
		}
		
		public void ShowAlert(IDialog dialogToShow)
		{
		}
		
		public void HideDialog(IDialog dialogToHide)
		{
			GetContainerToDisplay().removeElement(dialogToHide.GetRootElement());
		}
		
		public iGUIContainer GetContainerToDisplay()
		{
			return m_container;
		}
		
		public IDialog GetActiveDialog()
		{
			IxleNor.Debug.Assert(false, "SimpleDialogDisplayImpl has not GetActiveDialog method");
			return null;
		}
	}
}
