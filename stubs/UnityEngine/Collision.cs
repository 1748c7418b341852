// Stand-in for Unity's Collision and ContactPoint: what a collision message carries. The physics
// step (PhysicsStep.cs) makes them (stand-in-only constructors) when it sends the message.
namespace UnityEngine
{
	public struct ContactPoint
	{
		private Vector3 m_Point;
		private Vector3 m_Normal;

		// Stand-in only: a contact at a point, with the surface normal there.
		internal ContactPoint(Vector3 point, Vector3 normal)
		{
			m_Point = point;
			m_Normal = normal;
		}

		public Vector3 point { get { return m_Point; } }
		public Vector3 normal { get { return m_Normal; } }
	}

	public class Collision
	{
		private readonly Collider m_Collider;
		private readonly ContactPoint[] m_Contacts;

		// Stand-in only: a collision with the other object's collider, touching at the given contacts.
		internal Collision(Collider collider, params ContactPoint[] contacts)
		{
			m_Collider = collider;
			m_Contacts = contacts ?? new ContactPoint[0];
		}

		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider == null ? null : m_Collider.GetComponent<Rigidbody>(); } }
		public GameObject gameObject { get { return m_Collider == null ? null : m_Collider.gameObject; } }
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
		public ContactPoint[] contacts { get { return m_Contacts; } }
	}
}
