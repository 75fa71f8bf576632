/*
 * Flies a helicopter from mtStartPos to mtEndpos along a lerp whose z is offset by the first path
 * curve, then hovers, sways and shoots until killed. Within 2 units of mtEndpos it starts the
 * first child's AI_ChopperScripts shooting routine, its own sway loop and ShootingFreaquency, and
 * opens the door, after which mbshoot is set. LateUpdate does nothing outside the InGame state. On
 * death it plays fire, scatters ChopperParts with physics, counts a kill toward Ach_Chopper and
 * grants 250 score before the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChopperScript: AI_ActionsScript
{ 
	[Space]	
	public Transform mtStartPos;
	public Transform mtEndpos;
	[Space]	
	private Vector3 mvCurrentPos;
	public float mfTime;
	public float mfSpeedVal;
	public AnimationCurve[] MyPathCurve;	
	private bool mbAlive;
	public GameObject _goDoor;
	[HideInInspector]
	public bool mbshoot;
	[Space]
	private Rigidbody DroneRB;
	public ParticleSystem mpart_onFire;
	public GameObject[] ChopperParts;
	private bool MbReached=false;
	private Vector3 mvTempos;
	private float Delay=0;
	GameObject Explosion;
	[Space]
	public GameObject _goBlade,_goBladeRev;
	public float m_fLife=100;
	public float fDelayToStart=1;
	void OnEnable()
	{	
		mpart_onFire.Stop();
		T_aiTarget = GameObject.FindWithTag("Player").transform;
		mbAlive=true;	
	}
	void Start () {
	}	
	void OpenDoorFunction()
	{
		// The door moves 2 units along its local z in 0.3 seconds. When the tween completes,
		// iTween calls OnshootCommandFunction on this object, and that call sets mbshoot.
		iTween.MoveTo(_goDoor,iTween.Hash("z",_goDoor.transform.localPosition.z+2,"islocal",true,"time",0.3f,"easetype",iTween.EaseType.easeInBack,"oncomplete","OnshootCommandFunction","oncompletetarget",gameObject));
	}
	void OnshootCommandFunction()
	{
		mbshoot=true;
	}

	void LateUpdate () { 
		
		if(StaticVariables.mPopUpState!=ePOPUP_STATE.InGame)
			return;
		
		if(!mbAlive)
		{
			// After death any attached iTween is removed each frame, so sway tweens cannot move
			// the wreck.
			if(gameObject.GetComponent<iTween>())
			{
				Destroy(gameObject.GetComponent<iTween>());
			}
			return;
		}
		
		MoveDrone();
		if(!MbReached)
			transform.LookAt(mtEndpos.transform);
		FloatingDrone();
		BladeRotation();
	}
	void MoveDrone()
	{ 
		// Below 0.97 the path advances at mfSpeedVal per second; up to 1 it runs at half that
		// rate. For example, speed 0.5 at 60 fps gives about 0.008 per frame, then 0.004.
		if(mfTime<0.97f)
		{ 
			if(MbReached){return;}			
			transform.position=LiearMove(mtStartPos.position,mtEndpos.position,mfTime);	
			mvCurrentPos=transform.position;
			mvCurrentPos.z+=MyPathCurve[0].Evaluate(mfTime);

			transform.position=mvCurrentPos;		
			mfTime+=Time.deltaTime*mfSpeedVal;	
		}

		if(mfTime>0.97f && mfTime <=1)
		{
			if(MbReached){return;}
			
			transform.position = LiearMove(mtStartPos.position,mtEndpos.position,mfTime);
			
			mvCurrentPos=transform.position;
			mvCurrentPos.z+=MyPathCurve[0].Evaluate(mfTime);
			
			transform.position=mvCurrentPos;		
			mfTime+=Time.deltaTime*mfSpeedVal/2;	
			
		}
	}

	/// <summary>
	/// Unclamped lerp: pTime 0 gives the start, 1 gives the end.
	/// </summary>
	Vector3 LiearMove(Vector3 pStartpos,Vector3 pEndpos,float pTime)
	{
		return (pStartpos + (pEndpos - pStartpos) * pTime);
	}

	void FloatingDrone ()
	{   
		if(StaticVariables.mPopUpState!=ePOPUP_STATE.InGame)
			return;
		
		float distance=Vector3.Distance(mvCurrentPos,mtEndpos.position);
		// MbReached makes this arrival block run only once.
		if((distance<2)&& MbReached==false)
		{   
			StartCoroutine(transform.GetChild(0).GetComponent<AI_ChopperScripts>().AIShootingFUnction());
			MbReached=true;		
			mvTempos=mtEndpos.position;				
			StartCoroutine(DelayForRando(mvTempos));
			StartCoroutine(ShootingFreaquency(mfDelayForShoot));
			OpenDoorFunction();
		}
		if(MbReached)
		{
			mvCurrentPos=Vector3.Lerp(transform.position,mvTempos,10*Time.deltaTime);
		}
	}
	IEnumerator DelayForRando(Vector3 pos)
	{   

		// While paused the loop waits here, so no new sway starts until play resumes.
		while(StaticVariables.mPopUpState!=ePOPUP_STATE.InGame)
		{

			yield return null;

		}
		// Delay starts at 0, so the first sway begins at once. Integer Random.Range(3,4) always
		// returns 3, so each later cycle waits 3 seconds and tweens over 3 seconds.
		yield return new WaitForSeconds(Delay);



		Delay=Random.Range(3,4);
		print("calling after delay");
		StartCoroutine(DelayForRando(pos));


		// Random.Range covers the same span whichever bound is larger, so the roll reaches up to
		// 10 degrees either way. The hover point also drifts up to 1 unit on x and y.
		iTween.RotateTo(gameObject,iTween.Hash("z",Random.Range(10,-10),"x",Random.Range(0.1f,-0.1f),"time",Delay,"easetype",iTween.EaseType.easeOutExpo));	
		iTween.MoveTo(gameObject,iTween.Hash("y",mvTempos.y+Random.Range(1f,-1f),"x",mvTempos.x+Random.Range(1f,-1f),"time",Delay,"easetype",iTween.EaseType.easeOutExpo));

	}	
	public override void DeathAnimation()
	{
		mpart_onFire.Play();
		base.DeathAnimation();		
		mbAlive=false;	
		if(gameObject.GetComponent<iTween>())
		{
			Destroy(gameObject.GetComponent<iTween>());
		}
		Invoke("BlastEffect",0);
	}
	void BlastEffect()
	{  
		Explosion=Instantiate (_DroneExplossion, gameObject.transform.position, Quaternion.identity);
		if(gameObject!=null)
		{ 
			for(int i=0;i<ChopperParts.Length;i++)
			{

				// Parts without a Rigidbody get one here, so each can take the impulse and fall.
				if(ChopperParts[i].GetComponent<Rigidbody>()==null)
				{
					ChopperParts[i].AddComponent<Rigidbody>();
				}

				ChopperParts[i].GetComponent<Rigidbody>().AddForce(Random.Range(3,-3),0,Random.Range(3,-3),ForceMode.Impulse);
				ChopperParts[i].GetComponent<Rigidbody>().AddTorque(0, Random.Range(3f, -3f), 0, ForceMode.Impulse);
				Explosion.transform.parent=ChopperParts[1].transform;
			}
			Destroy(Explosion, 3f);
			
			Destroy(gameObject,3f);
			// Kill progress is a running count stored in PlayerPrefs under Ach_Chopper.
			int tempKills=PlayerPrefs.GetInt("Ach_Chopper")+1;
			PlayerPrefs.SetInt("Ach_Chopper",tempKills);
			if(AchievmentsHandler.Instance){
				AchievmentsHandler.Instance.CheckForAchievements();
			}
			AI_managerScripts.Instance.AI_CharactersList.Remove(gameObject);
			Destroy(gameObject,3);
		}
		// Score is granted 2 seconds later, a second before the object is destroyed.
		Invoke("Removingobj",2);
	}
	
	void Removingobj()
	{
		InGameUIManager.Instance.UpdateScoreForLevel(250);
		AI_managerScripts.Instance.AI_CharactersList.Remove(gameObject);
	}
	void BladeRotation()
	{	
		_goBlade.transform.Rotate(new Vector3(0,50,0),Space.Self);
		_goBladeRev.transform.Rotate(new Vector3(60,0,0),Space.Self);
	}
	/// <summary>
	/// A trigger press on this chopper kills it at once.
	/// </summary>
	public override void TriggerPress()
	{
		DeathAnimation();
	}

	
}
