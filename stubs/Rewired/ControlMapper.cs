// Stand-in for Rewired's ControlMapper (Rewired.UI.ControlMapper, the key-remapping screen; headless): it
// draws nothing and only says whether it is open.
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
		}

		public void Close(bool save)
		{
			open = false;
		}
	}
}
