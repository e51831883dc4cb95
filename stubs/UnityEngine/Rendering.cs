// Stand-in for Unity (UnityEngine): the camera (orthographic projection from its position, orthographicSize and the screen size), renderers and materials, particle systems, textures, sprites and the immediate-mode GUI calls. Nothing is drawn; materials hold the values the code sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>
		/// Ignores the camera's rotation, unlike Unity, which maps through the whole camera
		/// transform; the results agree only for an orthographic camera with no rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width, ((w.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, w.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));

		// From the near plane along +z, the way the camera looks.
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material { name = "Default-Material" } };
		[NonSerialized] bool instanced;

		public Material sharedMaterial
		{
			get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
			set { sharedMaterials = new[] { value }; instanced = false; }
		}

		// The renderer's own copies, made at the first call, as Unity does; later reads of sharedMaterial give the copies too.
		public Material[] materials
		{
			get
			{
				if (!instanced) { sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m)).ToArray(); instanced = true; }
				return sharedMaterials;
			}
		}

		public Material material
		{
			get => materials.Length > 0 ? materials[0] : null;
			set { sharedMaterials = new[] { value }; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }
	public class MeshFilter : Component { }

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool loop = true;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 2000;
		public Shader shader;
		public readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name + " (Instance)";
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			shader = source.shader;
			properties = new Dictionary<string, object>(source.properties);
		}

		public void SetFloat(string name, float value) => properties[name] = value;
		public void SetColor(string name, Color value) => properties[name] = value;
		public void SetTextureOffset(string name, Vector2 offset) => properties[name + "_Offset"] = offset;
	}

	public class Shader : Object { }

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class RenderTexture : Texture { }
	public class Sprite : Object { }

	public static class Graphics
	{
		/// <summary>
		/// Copies nothing in this stub, unlike Unity, which draws source into dest through the
		/// material's shader.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { }
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Kept only in memory in this stub, unlike Unity, which reads and writes the system
		/// clipboard.
		/// </summary>
		public static string systemCopyBuffer { get; set; } = "";
	}
}
