/*
 * An empty component with no fields or methods.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class BossEnemyMovementController : MonoBehaviour 
	{
	}
}
