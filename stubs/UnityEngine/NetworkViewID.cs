// Stand-in for UnityEngine.NetworkViewID: the id of a NetworkView, the same on every peer.
namespace UnityEngine
{
	public struct NetworkViewID
	{
		internal int id;
		internal NetworkViewID(int id) { this.id = id; }
		public static NetworkViewID unassigned { get { return new NetworkViewID(0); } }
		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkViewID && ((NetworkViewID)o).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return "ViewID " + id; }
	}
}
