using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the GameObjects that Unity's scene and prefab files would hold: named, nested, with their
/// components (every object gets a RectTransform, which the interface code asks for).
/// </summary>
public static class Build
{
	public static GameObject Go(string name, Transform parent, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.AddComponent(typeof(RectTransform));

		if (parent != null)
			go.transform.SetParent(parent, false);

		foreach (Type type in types)
			SerializedDefaults(go.AddComponent(type), 0);

		return go;
	}

	/// <summary>
	/// What Unity's scene and prefab files hold for the fields that the inspector shows and nobody
	/// set: an empty string, list or array, and a new object for a [Serializable] class.
	/// </summary>
	public static void SerializedDefaults(object obj, int depth)
	{
		if (obj == null || depth > 3 || obj.GetType().Assembly != typeof(GameController).Assembly)
			return;

		foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			Type type = field.FieldType;

			if ((!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) || field.IsInitOnly || field.IsNotSerialized || field.GetValue(obj) != null)
				continue;

			if (type == typeof(string))
				field.SetValue(obj, string.Empty);
			else if (type.IsArray && type.GetArrayRank() == 1)
				field.SetValue(obj, Array.CreateInstance(type.GetElementType(), 0));
			else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				field.SetValue(obj, Activator.CreateInstance(type));
			// A Quest field (questGiverQuest, destroyForQuest, ...) stays null until a quest names it.
			else if (type.IsClass && type.IsSerializable && type != typeof(Quest) && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object value = Activator.CreateInstance(type);
				field.SetValue(obj, value);
				SerializedDefaults(value, depth + 1);
			}
		}
	}

	public static GameObject Go(string name, GameObject parent, params Type[] types)
	{
		return Go(name, parent == null ? null : parent.transform, types);
	}

	/// <summary>
	/// A drawn piece: a tk2dSprite with its MeshRenderer.
	/// </summary>
	public static GameObject Sprite(string name, GameObject parent, params Type[] types)
	{
		GameObject go = Go(name, parent, typeof(MeshRenderer), typeof(tk2dSprite));

		foreach (Type type in types)
			SerializedDefaults(go.AddComponent(type), 0);

		return go;
	}

	public static GameObject Text(string name, GameObject parent, params Type[] types)
	{
		GameObject go = Go(name, parent, typeof(Text));

		foreach (Type type in types)
			SerializedDefaults(go.AddComponent(type), 0);

		return go;
	}

	/// <summary>
	/// An interface button as ButtonHelper reads it: Image, Selectable and Button, with Text and
	/// ButtonEdges children.
	/// </summary>
	public static GameObject Button(string name, GameObject parent, params Type[] types)
	{
		GameObject go = Go(name, parent, typeof(Image), typeof(Button));
		Text("Text", go);
		Go("ButtonEdges", go, typeof(Image));

		foreach (Type type in types)
			SerializedDefaults(go.AddComponent(type), 0);

		return go;
	}

	public static T Get<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>();
	}

	public static GameObject Tagged(GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}
}
