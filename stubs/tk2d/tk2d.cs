// Stand-in for 2D Toolkit's sprite and text mesh: they keep what the game sets and draw nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	/// <summary>
	/// Builds the mesh from text; nothing is rendered here.
	/// </summary>
	public void Commit()
	{
	}
}
