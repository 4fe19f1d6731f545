// Stand-in for the sprite-font text plug-in: keeps the text it shows.
using UnityEngine;

public class fgSpriteTextMesh : MonoBehaviour
{
	public string Text { get; set; }
}
