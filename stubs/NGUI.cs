// Replacement for NGUI: the button, event and texture types houseadnew.cs uses.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}

public class EventDelegate
{
}

/// <summary>Shows its material's texture; the shader is the material's when null.</summary>
public class UITexture : MonoBehaviour
{
	public Material material;

	public Shader shader;
}
