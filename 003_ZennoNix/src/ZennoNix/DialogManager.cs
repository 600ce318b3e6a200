/*
 * Keeps the order of open dialogs and works out which one is active. Alerts go to the front of the
 * popup list, popups to its back and windows to a separate list, and popups take priority over
 * windows. Every show or hide raises VisibilityChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iGUI;

namespace ZennoNix
{
	public class DialogManager 
	{
		public enum DialogType
		{
			Alert,
			Popup,
			Window
		}

		public event Action VisibilityChanged;

		private List<IDialog> m_popups = new List<IDialog>();
		private List<IDialog> m_windows = new List<IDialog>();

		public void ShowDialog(IDialog dialog, DialogType type = DialogType.Popup)
		{
			if(type == DialogType.Popup)
				m_popups.Add(dialog);
			else if(type == DialogType.Alert)
				m_popups.Insert(0, dialog);
			else if(type == DialogType.Window)
				m_windows.Add(dialog);
			
			OnVisibilityChanged();
		}

		public void HideDialog(IDialog dialog)
		{
			// The dialog must be open. Removing it from both lists means the caller need not know
			// its type.
			IxleNor.Debug.Assert(m_popups.Contains(dialog) || m_windows.Contains(dialog));
			
			m_popups.Remove(dialog);
			m_windows.Remove(dialog);
			
			OnVisibilityChanged();
		}

		public IDialog ActiveDialog 
		{
			get
			{
				if(m_popups.Count > 0)
					return m_popups[0];
				if(m_windows.Count > 0)
					return m_windows[0];
				
				return null;
			}
		}

		public IDialog[] DisabledDialogs 
		{
			get
			{
				if(m_popups.Count > 0 && m_windows.Count > 0)
					return new [] {m_windows[0]};
				return new IDialog[0];
			}
		}

		public IDialog[] HiddenDialogs 
		{
			get
			{
				// Example: popups [A, B] and windows [W1, W2] give A as active, W1 as disabled,
				// and B and W2 as hidden.
				return m_popups.Concat(m_windows).Except(new [] {ActiveDialog}).Except(DisabledDialogs).ToArray();
			}
		}

		private void OnVisibilityChanged()
		{
			if(VisibilityChanged != null)
				VisibilityChanged();
		}
	}
}
