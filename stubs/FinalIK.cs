// A plain stand-in for Final IK (an IK solver package), not the package itself: it solves nothing and
// only holds the weights, targets and interactions that the game's scripts set.
using System.Collections.Generic;
using UnityEngine;

namespace RootMotion.FinalIK {
	public enum FullBodyBipedEffector {
		LeftHand,
		RightHand,
		LeftFoot,
		RightFoot
	}

	public class InteractionObject : MonoBehaviour {
	}

	public class InteractionSystem : MonoBehaviour {
		public readonly Dictionary<FullBodyBipedEffector, InteractionObject> interactions = new Dictionary<FullBodyBipedEffector, InteractionObject>();

		/// <summary>
		/// Always returns true and only records the object, replacing any earlier one for that
		/// effector; Final IK's InteractionSystem starts a timed interaction and can return false.
		/// </summary>
		public bool StartInteraction(FullBodyBipedEffector effector, InteractionObject interactionObject, bool interrupt) {
			interactions[effector] = interactionObject;
			return true;
		}

		public bool ResumeInteraction(FullBodyBipedEffector effector) {
			return interactions.ContainsKey(effector);
		}
	}

	public class IKSolver {
		public float IKPositionWeight;
		public Transform target;

		public void SetIKPositionWeight(float weight) {
			IKPositionWeight = weight;
		}
	}

	public class IKSolverLimb : IKSolver {
		public float IKRotationWeight;

		public void SetIKRotationWeight(float weight) {
			IKRotationWeight = weight;
		}
	}

	public class Constraints {
		public Vector3 positionOffset;
	}

	public class BipedIKSolvers {
		public IKSolver lookAt = new IKSolver();
		public IKSolver leftFoot = new IKSolver();
		public IKSolver rightFoot = new IKSolver();
		public IKSolver spine = new IKSolver();
		public Constraints pelvis = new Constraints();
	}

	public class BipedIK : MonoBehaviour {
		public BipedIKSolvers solvers = new BipedIKSolvers();
	}

	public class FullBodyBipedIK : MonoBehaviour {
		public IKSolver solver = new IKSolver();
	}

	public class LimbIK : MonoBehaviour {
		public IKSolverLimb solver = new IKSolverLimb();
	}
}
