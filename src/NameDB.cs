using System;
using System.Collections.Generic;
using UnityEngine;
using Google2u;

/// <summary>
/// Gives the text shown for a name: an item, object, agent, status effect, interface text, line of
/// dialogue, description or unlock. The texts live in GameController's Google2u databases, which
/// RealAwake fills from the data files in Resources/Google2u (one row a line: ID, tab, English).
/// </summary>
public class NameDB : MonoBehaviour
{
	private GameController gc;

	public void RealAwake()
	{
		gc = GameController.gameController;

		FillDatabase(gc.ItemNames);
		FillDatabase(gc.ObjectNames);
		FillDatabase(gc.StatusEffectNames);
		FillDatabase(gc.AgentNames);
		FillDatabase(gc.InterfaceNames);
		FillDatabase(gc.DialogueNames);
		FillDatabase(gc.DescriptionNames);
		FillDatabase(gc.UnlockNames);
	}

	private void FillDatabase(Google2uComponentBase database)
	{
		database.Clear();
		TextAsset rows = Resources.Load<TextAsset>("Google2u/" + database.GetType().Name);

		foreach (string line in rows.text.Split('\n'))
		{
			string row = line.TrimEnd('\r');

			if (row != string.Empty)
				database.AddRowGeneric(new List<string>(row.Split('\t')));
		}
	}

	/// <summary>
	/// The English text for myName in the database of type. A name that the database doesn't hold
	/// is shown with the "E_" mark before it (ProTip skips such names).
	/// </summary>
	public string GetName(string myName, string type)
	{
		IGoogle2uRow row = null;

		switch (type)
		{
			case "Item":
				if (Enum.IsDefined(typeof(ItemNameDB.rowIds), myName))
					row = gc.ItemNames.GetRow(myName);
				break;
			case "Object":
				if (Enum.IsDefined(typeof(ObjectNameDB.rowIds), myName))
					row = gc.ObjectNames.GetRow(myName);
				break;
			case "StatusEffect":
				if (Enum.IsDefined(typeof(StatusEffectNameDB.rowIds), myName))
					row = gc.StatusEffectNames.GetRow(myName);
				break;
			case "Agent":
				row = gc.AgentNames.GetRow(myName);
				break;
			case "Interface":
				row = gc.InterfaceNames.GetRow(myName);
				break;
			case "Dialogue":
				row = gc.DialogueNames.GetRow(myName);
				break;
			case "Description":
				row = gc.DescriptionNames.GetRow(myName);
				break;
			case "Unlock":
				row = gc.UnlockNames.GetRow(myName);
				break;
		}

		if (row == null)
			return "E_" + myName;

		return row[0];
	}
}
