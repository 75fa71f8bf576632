/*
 * Moves a jeep along m_TargetList with a NavMeshAgent, starting at index 0 after f_StartDelay and
 * stepping to the next waypoint whenever it is within 1 unit. Movement pauses while the popup
 * state is not InGame, and the wheels spin while it runs. In scenes whose name contains "Train",
 * the agent keeps chasing m_Target, the last waypoint. DestroyingJeep ends movement, throws the
 * tyres and body with physics, spawns an explosion, and awards score and achievements.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class JeepMovement_Script : MonoBehaviour
{
	private NavMeshAgent		agent;

	public List<Transform>		m_TargetList = new List<Transform>();

	public float				f_StartDelay = 1.0f;

	public Transform			m_Target;

	public GameObject[]			Tyre;

	public GameObject			Explosionprfb;

	public bool					mbAlive;

	public float				MfSpeed;

	private bool				isTrainScene;

	private bool				isMovementStarted;

	private float				Yrot;
	private GameObject			Expl;

	/// <summary>
	/// Index of the next waypoint; it starts at 1 because the start coroutine sets the first
	/// destination, index 0.
	/// </summary>
	private int					reachedPoint = 1;


	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
		agent.speed = MfSpeed;

		if (SceneManager.GetActiveScene().name.Contains("Train"))
		{
			isTrainScene = true;
		}
		else
		{
			isTrainScene = false;
		}
	}

	void Start()
	{
		mbAlive = true;

		StartCoroutine(SetPointForMovementAfterDelay());

		// Throws if m_TargetList is empty.
		m_Target = m_TargetList[m_TargetList.Count - 1];
	}

	private IEnumerator SetPointForMovementAfterDelay()
	{
		yield return new WaitForSeconds(f_StartDelay);

		isMovementStarted = true;
		agent.destination = m_TargetList[0].position;
	}

	void Update()
	{
		if (!mbAlive || !isMovementStarted)
		{
			return;
		}

		TyreRotation();

		if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
		{
			agent.Stop();
		}
		else
		{
			if (mbAlive)
			{
				agent.Resume();
			}

			// Applies only after the last waypoint has been assigned; outside train scenes, the
			// jeep then turns toward m_Target's rotation.
			if (agent.remainingDistance < 2.0f && reachedPoint == m_TargetList.Count && !isTrainScene)
			{
				this.transform.rotation = Quaternion.Slerp(this.transform.rotation, m_Target.rotation, Time.deltaTime);
			}
		}
	}

	private void TyreRotation()
	{
		if (isTrainScene && m_Target != null)
		{
			agent.destination = m_Target.position;
		}

		if (agent.remainingDistance < 1.0f)
		{
			// Example with three waypoints: arriving at 0 sets waypoint 1 and reachedPoint 2, then
			// waypoint 2 and reachedPoint 3; after that the method returns early and the tyres
			// stop spinning.
			if (reachedPoint < m_TargetList.Count)
			{
				agent.destination = m_TargetList[reachedPoint].position;
				reachedPoint++;
			}
			else
			{
				return;
			}
		}

		for (int i = 0; i < Tyre.Length; i++)
		{
			Tyre[i].transform.Rotate(10.0f, 0, 0);
		}
	}

	public void DestroyingJeep()
	{		
		if (!mbAlive)
			return;

		mbAlive = false;

		BlastEffect();

		// The agent is removed so the Rigidbody can move the body.
		Destroy(this.gameObject.GetComponent<NavMeshAgent>());

		// Assumes the jeep has at least one child; if that child is named AI_JeepArmy, it stops
		// shooting.
		if (this.gameObject.transform.GetChild(0).name.Contains("AI_JeepArmy"))
		{
			this.gameObject.transform.GetChild(0).GetComponent<AI_JeepArmy>().StartShoot = false;
		}

		if (!this.gameObject.GetComponent<Rigidbody>())
		{
			this.gameObject.AddComponent<Rigidbody>();
		}

		this.gameObject.GetComponent<Rigidbody>().isKinematic = false;

		this.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 0.001f, ForceMode.Impulse);

		Expl = Instantiate(Explosionprfb, this.gameObject.transform.position + new Vector3(0,1,0), Quaternion.identity);
		Destroy(Expl, 2.0f);

		InGameUIManager.Instance.UpdateScoreForLevel(150);

		// Removes the jeep from the AI list at 1.5 s, before the object is destroyed at 2 s.
		this.Invoke("destroyAfterDelay", 1.5f);

		int tempKills = PlayerPrefs.GetInt("Ach_Jeep") + 1;
		PlayerPrefs.SetInt("Ach_Jeep", tempKills);

		if (AchievmentsHandler.Instance)
		{
			AchievmentsHandler.Instance.CheckForAchievements();
		}
		
		Destroy(this.gameObject, 2.0f);
	}

	private void destroyAfterDelay()
	{
		if (AI_managerScripts.Instance) 
		{
			AI_managerScripts.Instance.AI_CharactersList.Remove(this.gameObject);
		}
	}
	

	private void BlastEffect()
	{
		for (int i = 0; i < Tyre.Length; i++)
		{
			Tyre[i].transform.GetComponent<Rigidbody>().isKinematic = false;

			Tyre[i].gameObject.GetComponent<Rigidbody>()
				.AddForce(
					UnityEngine.Random.Range(5, -5), 2.0f, UnityEngine.Random.Range(5, -5), ForceMode.Impulse
				);

			Tyre[i].gameObject.GetComponent<Rigidbody>()
				.AddTorque(UnityEngine.Random.Range(5, -5), UnityEngine.Random.Range(5, -5), UnityEngine.Random.Range(5, -5), ForceMode.Impulse);

			// Each tyre is unparented so it flies free and is destroyed on its own timer.
			Tyre[i].transform.parent = null;

			Destroy(Tyre[i].gameObject, 2.0f);
		}
	}
}
