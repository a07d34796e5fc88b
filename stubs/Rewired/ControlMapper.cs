// Stand-in for Rewired's ControlMapper (Rewired.UI.ControlMapper, the key-remapping screen; headless): it
// draws nothing; it says whether it is open, and its object (with its buttons) is active while it is.
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
	public class ControlMapper : MonoBehaviour
	{
		bool open;

		public bool isOpen
		{
			get { return open; }
		}

		public void Open()
		{
			open = true;
			gameObject.SetActive(true);
		}

		public void Close(bool save)
		{
			open = false;
			gameObject.SetActive(false);
		}
	}
}
