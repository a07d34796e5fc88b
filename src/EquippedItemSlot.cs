using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A slot of the BuffDisplay showing an equipped armour piece or the special ability; the special
/// ability's slot is dimmed while the ability can't be used.
/// </summary>
public class EquippedItemSlot : MonoBehaviour
{
	public Image itemImage;
	public bool usable = true;

	void Awake()
	{
		itemImage = GetComponent<Image>();
	}

	public void MakeUsable()
	{
		usable = true;
		itemImage.color = new Color(1f, 1f, 1f, 1f);
	}

	public void MakeNotUsable()
	{
		usable = false;
		itemImage.color = new Color(1f, 1f, 1f, 0.4f);
	}
}
