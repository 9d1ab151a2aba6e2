/*
 * Puts the play shader on every renderer under the tile map's render data at start and the editor
 * shader back when the application quits; each time it also copies this object's layer onto every
 * descendant of that render data.
 */
using UnityEngine;
using peldador;
using peldador.Utils;

public class TilemapShaderChanger : MonoBehaviour
{
	private readonly string TILEMAP_PLAY_SHADER_PATH = "tk2d/BlendVertexColor";

	private readonly string TILEMAP_EDITOR_SHADER_PATH = "Unlit/Transparent Cutout Mod";

	private void Start()
	{
		this.SetShader(this.TILEMAP_PLAY_SHADER_PATH);
	}

	private void OnApplicationQuit()
	{
		this.SetShader(this.TILEMAP_EDITOR_SHADER_PATH);
	}

	private void SetShader(string shaderPath)
	{
		tk2dTileMap tileMap = base.GetComponent<tk2dTileMap>();
		if (tileMap != null)
		{
			GameObject renderData = tileMap.renderData;
			Shader shader = Shader.Find(shaderPath);
			renderData.GetComponentsInChildren<Renderer>().ForEach(delegate(Renderer renderer)
			{
				// Writing to sharedMaterial changes the material itself, so every renderer that
				// uses it sees the new shader, including renderers outside this tile map.
				renderer.sharedMaterial.shader = shader;
			});
			renderData.transform.GetChildrenRecursively().ForEach(delegate(Transform child)
			{
				child.gameObject.layer = this.gameObject.layer;
			});
		}
	}
}
