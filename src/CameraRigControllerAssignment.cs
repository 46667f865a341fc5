/*
 * Adds charges over time while controllers are charging. Update calls RechargeCharges every frame,
 * which counts a timer down and adds one charge each time the timer runs out, stopping at
 * m_MaxCharges.
 */
using UnityEngine;

public class CameraRigControllerAssignment : MonoBehaviour {
	private float m_SecondsUntilNextCharge;
	public float m_ChargingSpeed = 2.0f;
	public int m_numberOfControllersCharging;
	private int m_MaxCharges = 20;
	public int m_CurrentCharges = 20;
	
	// Use this for initialization
	void Start () 
	{
		m_SecondsUntilNextCharge = m_ChargingSpeed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		RechargeCharges ();
	}
	
	private int GetNumberOfControllersCharging()
	{
		return m_numberOfControllersCharging;
	}
	
	private void RechargeCharges()
	{
		int numControllers = GetNumberOfControllersCharging ();
		if (numControllers == 0) {
			// With nothing charging, the countdown restarts, so any partial progress toward the
			// next charge is lost.
			m_SecondsUntilNextCharge = m_ChargingSpeed;

		}
		else 
		{
			if( m_CurrentCharges < m_MaxCharges )
			{
				// Each charging controller adds a frame's worth of time. With 2 controllers and
				// m_ChargingSpeed 2.0, a charge arrives about every 1 second.
				float extraTimeThisFrame = Time.deltaTime * numControllers;
				m_SecondsUntilNextCharge -= extraTimeThisFrame;
				
				if( m_SecondsUntilNextCharge <= 0.0f ) 
				{
					m_SecondsUntilNextCharge = m_ChargingSpeed;
					
					m_CurrentCharges++;
				}
			}
		}		
	}
}
