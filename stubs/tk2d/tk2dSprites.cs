// Stand-in for 2D Toolkit: sprites, sliced sprites, text meshes and the sprite animator. Nothing is
// drawn; each keeps what the game sets. A sprite's collection is kept as its sprite names by id
// (collectionSpriteNames), so SetSprite finds a sprite by name; missing art is blank.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public string[] collectionSpriteNames = new string[0];

	[SerializeField]
	private int _spriteId;

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = collectionSpriteNames.Length == 0 ? value : Math.Clamp(value, 0, collectionSpriteNames.Length - 1); }
	}

	public bool SetSprite(string spriteName)
	{
		int id = Array.IndexOf(collectionSpriteNames, spriteName);
		if (id < 0)
		{
			Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
			return false;
		}
		spriteId = id;
		return true;
	}
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public float borderLeft;
	public float borderBottom;
	public float borderRight;
	public float borderTop;

	public Vector2 dimensions { get; set; }

	public void SetBorder(float left, float bottom, float right, float top)
	{
		borderLeft = left;
		borderBottom = bottom;
		borderRight = right;
		borderTop = top;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField]
	private string _text = "";

	public string text
	{
		get { return _text; }
		set { _text = value ?? ""; }
	}
}

// Plays one looping clip (its frames as sprite ids, at clipFps) on the tk2dBaseSprite of its object.
public class tk2dSpriteAnimator : MonoBehaviour
{
	public int[] clipFrames = new int[0];
	public float clipFps = 30f;

	private float mClipTime;

	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	public void UpdateAnimation(float deltaTime)
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (clipFrames.Length == 0 || sprite == null)
		{
			return;
		}
		mClipTime += deltaTime;
		sprite.spriteId = clipFrames[(int)(mClipTime * clipFps) % clipFrames.Length];
	}
}
