// Stand-in for the 2D Toolkit plug-in: tk2dSprite, tk2dSlicedSprite and tk2dTextMesh. There is no
// sprite collection art and nothing is drawn: sprites keep their name, id, colour and sorting order,
// and text meshes keep their text (each text set is reported through StandIn.Engine.OnText).
using System.Collections.Generic;
using UnityEngine;

// The one sprite collection shared by every sprite: each new name gets the next free id on first
// use. Id 0 is the sprite a new tk2dSprite starts with, and has no name.
internal static class tk2dSpriteTable
{
	private static readonly Dictionary<string, int> idOfName = new Dictionary<string, int>();
	private static readonly Dictionary<int, string> nameOfId = new Dictionary<int, string>();
	private static readonly HashSet<int> taken = new HashSet<int> { 0 };
	private static int nextId = 1;

	internal static int IdOf(string name)
	{
		if (idOfName.TryGetValue(name, out int id))
			return id;
		while (taken.Contains(nextId))
			nextId++;
		id = nextId;
		taken.Add(id);
		idOfName[name] = id;
		nameOfId[id] = name;
		return id;
	}

	// The name given to this id, or null. An id used before any name has it is kept from later names.
	internal static string NameOf(int id)
	{
		if (nameOfId.TryGetValue(id, out string name))
			return name;
		taken.Add(id);
		return null;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	internal string spriteName;

	public Color color { get; set; } = Color.white;

	public int SortingOrder { get; set; }

	public int spriteId { get; private set; }

	public bool SetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
			return false;
		spriteId = tk2dSpriteTable.IdOf(name);
		spriteName = name;
		return true;
	}

	public bool SetSprite(int id)
	{
		if (id < 0)
			return false;
		spriteId = id;
		spriteName = tk2dSpriteTable.NameOf(id);
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text
	{
		get;
		set
		{
			field = value;
			if (StandIn.Engine.OnText != null)
				StandIn.Engine.OnText(this, value);
		}
	} = "";

	public Color color { get; set; } = Color.white;

	public Vector3 scale { get; set; } = Vector3.one;

	// Pushes the text to the mesh; there is no mesh here.
	public void Commit()
	{
	}
}
