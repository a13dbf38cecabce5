// Stands in for Unity's rendering parts: Camera, Renderer, SpriteRenderer, LineRenderer, Light, and the assets
// Material, Shader, Texture, Texture2D, Sprite, Font and TextAsset. Nothing is drawn; the assets are blank
// placeholders with a name and a size; the components keep what the game sets on them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float depth;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The first enabled camera of the scene tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return Engine.SceneComponents<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}

		Rect PixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		/// <summary>Width over height of the camera's part of the screen.</summary>
		public float aspect { get { return PixelRect.width / PixelRect.height; } }

		// Half the view's height at a distance in front of the camera.
		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect p = PixelRect;
			return ViewportToWorldPoint(new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z));
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material shared;
		int instanceOwner;

		/// <summary>This renderer's own copy of the shared material, made on first use (as in Unity).</summary>
		public Material material
		{
			get
			{
				if (instanceOwner != GetInstanceID())
				{
					shared = shared == null ? new Material(Shader.Find("Sprites/Default")) : new Material(shared) { name = shared.name + " (Instance)" };
					instanceOwner = GetInstanceID();
				}
				return shared;
			}
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
					return base.bounds;
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 size = Vector3.Scale(b.size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(b.center), size);
			}
		}
	}

	public class LineRenderer : Renderer
	{
		public float startWidth = 1f;
		Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public int positionCount
		{
			get { return positions.Length; }
			set { Array.Resize(ref positions, Math.Max(0, value)); }
		}

		public void SetVertexCount(int count) { positionCount = count; }

		// An index out of range is ignored (Unity logs it and draws nothing for it).
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < positions.Length)
				positions[index] = position;
		}

		public Vector3 GetPosition(int index) { return positions[index]; }

		/// <summary>
		/// The end width is dropped here. Unity's SetWidth also sets endWidth.
		/// </summary>
		public void SetWidth(float start, float end) { startWidth = start; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		public Shader() { }

		public static Shader Find(string name)
		{
			if (!found.TryGetValue(name, out Shader shader))
				found[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> vectors = new Dictionary<string, Vector2>();

		Material() { }

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "Material";
			colors["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (var p in source.floats) floats[p.Key] = p.Value;
			foreach (var p in source.colors) colors[p.Key] = p.Value;
			foreach (var p in source.textures) textures[p.Key] = p.Value;
			foreach (var p in source.vectors) vectors[p.Key] = p.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Vector2 mainTextureScale
		{
			get { return vectors.TryGetValue("_MainTex_ST", out Vector2 v) ? v : Vector2.one; }
			set { vectors["_MainTex_ST"] = value; }
		}

		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color v) ? v : new Color(0f, 0f, 0f, 0f); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Texture2D() : this(1, 1) { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Blank texture named as an asset, for hosts.</summary>
		public Texture2D(string name, int width, int height) : this(width, height)
		{
			this.name = name;
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		// The pixels are not kept: textures here are blank.
		public void LoadRawTextureData(byte[] data)
		{
		}

		/// <summary>
		/// Does nothing here. Unity's Apply uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply()
		{
		}
	}

	public enum TextureFormat { RGBA32 }

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100f;

		public Sprite() : this("Sprite") { }

		/// <summary>Blank sprite on its own texture of the same name, pivot in the centre, for hosts.</summary>
		public Sprite(string name, int width = 100, int height = 100, float pixelsPerUnit = 100f)
		{
			this.name = name;
			texture = new Texture2D(name, width, height);
			rect = new Rect(0f, 0f, width, height);
			pivot = new Vector2(width * 0.5f, height * 0.5f);
			this.pixelsPerUnit = pixelsPerUnit;
		}

		/// <summary>Local bounds in world units around the pivot.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
				Vector3 center = new Vector3((rect.width * 0.5f - pivot.x) / pixelsPerUnit, (rect.height * 0.5f - pivot.y) / pixelsPerUnit, 0f);
				return new Bounds(center, size);
			}
		}
	}

	public class Font : Object
	{
		public Font() : this("Font") { }
		public Font(string name) { this.name = name; }
	}

	public class TextAsset : Object
	{
		byte[] data;

		TextAsset() : this("") { }

		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }

		public string text { get { return Encoding.UTF8.GetString(data); } }

		public override string ToString() { return text; }
	}
}
