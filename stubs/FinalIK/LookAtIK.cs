// Replacement for the FinalIK plug-in's look-at component: it keeps its target; no bone is turned.
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class IKSolverLookAt
	{
		public Transform target;
	}

	public class LookAtIK : MonoBehaviour
	{
		public IKSolverLookAt solver = new IKSolverLookAt();
	}
}
