// Stand-in for 2D Toolkit's tk2dSprite, tk2dSpriteCollectionData and tk2dSpriteDefinition (headless):
// a sprite keeps the sprite id, collection and colour set on it and draws nothing. Sprite names map to ids
// through one shared name table: each new name gets the next id, id 0 is "Clear" (tk2d's "not found").
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData
{
	static readonly List<tk2dSpriteDefinition> definitions = new List<tk2dSpriteDefinition>();
	static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

	static tk2dSpriteCollectionData()
	{
		GetSpriteIdByNameShared("Clear");
	}

	static int GetSpriteIdByNameShared(string name)
	{
		if (name == null)
		{
			return 0;
		}
		lock (ids)
		{
			int id;
			if (!ids.TryGetValue(name, out id))
			{
				id = definitions.Count;
				definitions.Add(new tk2dSpriteDefinition { name = name });
				ids[name] = id;
			}
			return id;
		}
	}

	public int GetSpriteIdByName(string name)
	{
		return GetSpriteIdByNameShared(name);
	}

	public tk2dSpriteDefinition GetDefinition(int id)
	{
		lock (ids)
		{
			return id >= 0 && id < definitions.Count ? definitions[id] : definitions[0];
		}
	}

	public static readonly tk2dSpriteCollectionData Shared = new tk2dSpriteCollectionData();
}

public class tk2dSprite : MonoBehaviour
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;
	public Color color = Color.white;

	public tk2dSpriteCollectionData Collection
	{
		get { return collection ?? tk2dSpriteCollectionData.Shared; }
		set { collection = value; }
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return Collection.GetDefinition(_spriteId); }
	}

	public int GetSpriteIdByName(string name)
	{
		return Collection.GetSpriteIdByName(name);
	}

	public void SetSprite(int newSpriteId)
	{
		_spriteId = newSpriteId;
	}

	public void SetSprite(string spriteName)
	{
		_spriteId = GetSpriteIdByName(spriteName);
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		collection = newCollection;
		_spriteId = newSpriteId;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		collection = newCollection;
		_spriteId = GetSpriteIdByName(spriteName);
	}
}
