// Stand-in for the Unity engine's collider, camera, animation and particle components; nothing
// is drawn or animated.
namespace UnityEngine
{
	public class BoxCollider : Behaviour
	{
		public Vector3 center;

		public Vector3 size = Vector3.one;

		/// <summary>
		/// An axis-aligned box at the object's world position; hit only within maxDistance.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 c = transform.position + center;
			float near = 0;
			float far = maxDistance;
			if (!slab(ray.origin.x, ray.direction.x, c.x, size.x, ref near, ref far)
				|| !slab(ray.origin.y, ray.direction.y, c.y, size.y, ref near, ref far)
				|| !slab(ray.origin.z, ray.direction.z, c.z, size.z, ref near, ref far))
			{
				return false;
			}
			hitInfo.point = ray.origin + ray.direction * near;
			return true;
		}

		private static bool slab(float origin, float dir, float center, float size, ref float near, ref float far)
		{
			float lo = center - size / 2;
			float hi = center + size / 2;
			if (Mathf.Abs(dir) < 1e-6f)
			{
				return origin >= lo && origin <= hi;
			}
			float t1 = (lo - origin) / dir;
			float t2 = (hi - origin) / dir;
			near = System.Math.Max(near, System.Math.Min(t1, t2));
			far = System.Math.Min(far, System.Math.Max(t1, t2));
			return near <= far;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Orthographic: a ray along +z through the screen point, one unit a pixel from the screen's
		/// centre.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 offset = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0);
			return new Ray(transform.position + offset, new Vector3(0, 0, 1));
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Nothing is animated here.
		/// </summary>
		public bool Play(string animation)
		{
			return enabled;
		}
	}

	public class ParticleSystem : Component
	{
	}
}
