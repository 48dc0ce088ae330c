// Stand-in for the Unity engine (UnityEngine): cameras, lights, materials, renderers, colliders and
// physics. Nothing is rendered and no ray hits anything.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new shader here, even one that does not exist, unlike Unity, whose
		/// Find returns null for an unknown shader.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		public Color color { get; set; }
		public Shader shader { get; set; }

		public Material(Shader shader)
		{
			this.shader = shader;
			color = Color.white;
		}

		public void SetTexture(string propertyName, Texture texture) { }
	}

	public class Renderer : Component
	{
		Material[] materials_ = new Material[0];

		public Material[] sharedMaterials { get { return materials_; } set { materials_ = value; } }
		/// <summary>
		/// Both properties share one array in this stub; Unity's materials getter gives the
		/// renderer its own copies instead of the shared materials.
		/// </summary>
		public Material[] materials { get { return materials_; } set { materials_ = value; } }

		public Material sharedMaterial
		{
			get { return materials_.Length > 0 ? materials_[0] : null; }
			set
			{
				if (materials_.Length > 0) materials_[0] = value;
				else materials_ = new Material[] { value };
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		bool enabled_ = true;

		public bool enabled { get { return enabled_; } set { enabled_ = value; } }
	}

	public class BoxCollider : Collider
	{
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	// An orthographic camera looking along +z; its orthographic size is half the screen height in
	// world units.
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; }
		public Rect rect { get; set; }

		public Camera()
		{
			orthographicSize = 5f;
			rect = new Rect(0f, 0f, 1f, 1f);
		}

		public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }
		public static Camera mainCamera { get { return main; } }

		float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float k = PixelsPerUnit;
			return new Vector3((position.x - c.x) * k + Screen.width / 2f, (position.y - c.y) * k + Screen.height / 2f, position.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			float k = PixelsPerUnit;
			Vector3 origin = new Vector3((position.x - Screen.width / 2f) / k + c.x, (position.y - Screen.height / 2f) / k + c.y, c.z);
			return new Ray(origin, new Vector3(0f, 0f, 1f));
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; }
		public float intensity { get; set; }

		public Light()
		{
			color = Color.white;
			intensity = 1f;
		}
	}

	public class LightProbes : Object
	{
	}

	public static class LightmapSettings
	{
		public static LightProbes lightProbes { get; set; }
	}

	public static class RenderSettings
	{
		static Color ambientLight_ = new Color(0.2f, 0.2f, 0.2f, 1f);

		public static Color ambientLight { get { return ambientLight_; } set { ambientLight_ = value; } }
	}
}
