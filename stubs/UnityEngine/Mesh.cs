// Stand-in for the Unity engine: meshes and the components that hold them, textures, the camera,
// ray casts on mesh colliders and the character controller. Nothing is drawn; no other physics.
namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		internal Vector3 min, max;
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Color32[] colors32 = new Color32[0];

		public Vector3[] vertices
		{
			// This returns the stored array itself, unlike Unity, which returns a copy; changing
			// its elements here changes the mesh but leaves min and max as they were.
			get { return _vertices; }
			set
			{
				_vertices = value;
				min = max = value.Length > 0 ? value[0] : Vector3.zero;
				foreach (Vector3 v in value)
				{
					min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
					max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
				}
			}
		}

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			uv = new Vector2[0];
			colors = new Color[0];
			colors32 = new Color32[0];
		}
		// The renderer's work: nothing to do here.
		public void RecalculateNormals() { }
		/// <summary>
		/// This keeps vertex and triangle order as they are, where Unity may reorder them.
		/// </summary>
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		// As in Unity, a filter without a mesh gets a new one when its mesh is read.
		public Mesh mesh
		{
			// A mesh that is already set is returned as it is, unlike Unity, which on the first
			// read gives this filter its own copy.
			get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class MeshCollider : Component
	{
		public Mesh sharedMesh;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object
	{
		public int width, height;
	}

	// Blank: no pixels are kept.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Any Camera on a live object qualifies here; Unity wants the MainCamera tag.
		/// </summary>
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
	}

	public class GUITexture : Behaviour { }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		// The nearest hit of the ray on the triangles of every active MeshCollider's mesh, in world space.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Engine.LiveObjects())
			{
				MeshCollider col = go.GetComponent<MeshCollider>();
				if (col == null || col.sharedMesh == null) continue;
				Mesh m = col.sharedMesh;
				Quaternion inv = Quaternion.Inverse(go.transform.rotation);
				Vector3 o = inv * (ray.origin - go.transform.position);
				Vector3 d = inv * ray.direction;
				if (!HitsBox(o, d, m.min, m.max, best)) continue;
				Vector3[] v = m.vertices;
				int[] tris = m.triangles;
				for (int i = 0; i + 2 < tris.Length; i += 3)
				{
					Vector3 a = v[tris[i]], e1 = v[tris[i + 1]] - a, e2 = v[tris[i + 2]] - a;
					Vector3 p = Vector3.Cross(d, e2);
					float det = Vector3.Dot(e1, p);
					// Either face of a triangle is hit, with the normal turned towards the ray
					// below, unlike Unity, whose rays pass through a mesh collider's back faces by
					// default.
					if (System.Math.Abs(det) < 1e-9f) continue;
					Vector3 s = o - a;
					float u = Vector3.Dot(s, p) / det;
					if (u < -1e-5f || u > 1 + 1e-5f) continue;
					Vector3 q = Vector3.Cross(s, e1);
					float w = Vector3.Dot(d, q) / det;
					if (w < -1e-5f || u + w > 1 + 1e-5f) continue;
					float t = Vector3.Dot(e2, q) / det;
					if (t < 0 || t > best) continue;
					Vector3 n = Vector3.Cross(e1, e2).normalized;
					if (Vector3.Dot(n, d) > 0) n = -n;
					best = t;
					found = true;
					hitInfo.distance = t;
					hitInfo.point = ray.origin + ray.direction * t;
					hitInfo.normal = go.transform.rotation * n;
				}
			}
			return found;
		}

		static bool HitsBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, float maxDistance)
		{
			float near = 0, far = maxDistance;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] - 1e-4f || os[i] > maxs[i] + 1e-4f) return false;
					continue;
				}
				float t1 = (mins[i] - 1e-4f - os[i]) / ds[i], t2 = (maxs[i] + 1e-4f - os[i]) / ds[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
				if (near > far) return false;
			}
			return true;
		}
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class ControllerColliderHit
	{
		public Vector3 normal;
		public Vector3 point;
	}

	// Moves its object and stops at the MeshCollider surfaces that Physics.Raycast finds along the
	// motion, from the object's centre; sideways, the rest of the motion slides along the surface.
	public class CharacterController : Component
	{
		public float height = 2;
		public float radius = 0.5f;
		/// <summary>
		/// Move ignores slopeLimit and stepOffset, unlike Unity, which stops at steeper slopes and
		/// climbs steps up to stepOffset.
		/// </summary>
		public float slopeLimit = 45;
		public float stepOffset = 0.3f;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public Vector3 velocity { get; private set; }
		float fallSpeed;

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			RaycastHit hit;
			collisionFlags = CollisionFlags.None;
			isGrounded = false;
			Vector3 side = new Vector3(motion.x, 0, motion.z);
			if (side.magnitude > 0)
			{
				if (Physics.Raycast(new Ray(transform.position, side), out hit, side.magnitude + radius))
				{
					float reach = Mathf.Max(0, hit.distance - radius);
					transform.position += side.normalized * reach;
					// The rest of the motion slides along the surface, as in Unity.
					Vector3 rest = side.normalized * (side.magnitude - reach);
					Vector3 slide = rest - hit.normal * Vector3.Dot(rest, hit.normal);
					slide.y = 0;
					RaycastHit wall;
					if (slide.magnitude > 0 && !Physics.Raycast(new Ray(transform.position, slide), out wall, slide.magnitude + radius))
						transform.position += slide;
					collisionFlags |= CollisionFlags.Sides;
					gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { normal = hit.normal, point = hit.point });
				}
				else transform.position += side;
			}
			if (motion.y != 0)
			{
				Vector3 dir = motion.y < 0 ? Vector3.down : Vector3.up;
				float half = height / 2;
				if (Physics.Raycast(new Ray(transform.position, dir), out hit, Mathf.Abs(motion.y) + half))
				{
					transform.position += dir * Mathf.Max(0, hit.distance - half);
					isGrounded = motion.y < 0;
					collisionFlags |= isGrounded ? CollisionFlags.Below : CollisionFlags.Above;
				}
				else transform.position += dir * Mathf.Abs(motion.y);
			}
			velocity = (transform.position - start) / Time.deltaTime;
			return collisionFlags;
		}

		// Moves by speed for one frame and falls.
		public bool SimpleMove(Vector3 speed)
		{
			fallSpeed = isGrounded ? 9.81f * Time.deltaTime : fallSpeed + 9.81f * Time.deltaTime;
			Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime + Vector3.down * fallSpeed * Time.deltaTime);
			return isGrounded;
		}
	}
}
