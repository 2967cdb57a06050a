// Replacement for 2D Toolkit (tk2d): sprites, text and animation, with the members src/ calls.
using System;
using UnityEngine;

/// <summary>The names of a sprite collection; a sprite's id is its index here.</summary>
public class tk2dSpriteCollectionData
{
	public string[] spriteNames = new string[0];
}

[RequireComponent(typeof(Renderer))]
public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;

	public int spriteId;

	public tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData();

	/// <summary>-1 when the collection has no sprite of that name.</summary>
	public int GetSpriteIdByName(string name)
	{
		return Array.IndexOf(collection.spriteNames, name);
	}
}

[RequireComponent(typeof(Renderer))]
public class tk2dTiledSprite : MonoBehaviour
{
	public Vector2 dimensions;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	/// <summary>The committed text is what the mesh shows.</summary>
	public string shownText = "";

	public void Commit()
	{
		shownText = text;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>The clip playing, null when stopped.</summary>
	public string playingClip;

	public void Play(string clipName)
	{
		playingClip = clipName;
	}

	public void Stop()
	{
		playingClip = null;
	}
}
