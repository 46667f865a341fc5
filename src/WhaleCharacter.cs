/*
 * Tracks whale health; each spear hit subtracts the given damage and prints the result.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class WhaleCharacter : MonoBehaviour {
		public float m_Health = 100.0f;

		public void GotHitBySpear( float damage )
		{
			m_Health -= damage;
			print( "Whale health: " + m_Health );
		}
	}
}
