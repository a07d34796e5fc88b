// Stand-in for Google2u's Google2uComponentBase: the base of the name databases, which the sheet import fills
// row by row (AddRowGeneric) after emptying them (Clear). Here the game's own code fills them.
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	public abstract class Google2uComponentBase : MonoBehaviour
	{
		public abstract void AddRowGeneric(List<string> input);
		public abstract void Clear();
	}
}
