using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Boss helicopter that flies a curved path from mtStartPos to mtEndpos, then hovers near the last
/// PathPoint, sways and fires at the player.
/// </summary>
public class BossChopper_Script: AI_ActionsScript
{ 
	[Space]	
	public Transform mtStartPos;
	public Transform mtEndpos;
	[Space]	
	public Transform[] PathPoint;
	private Vector3 mvCurrentPos;
	public float mfTime;
	public float mfSpeedVal;
	public AnimationCurve[] MyPathCurve;	
	private bool mbAlive,mbshoot;
	private bool MbReached=false;
	private Vector3 mvTempos;
	[Space]
	private Rigidbody DroneRB;
	public List<Transform> GunPointList;
	private float Delay=0;
	GameObject Explosion;
	[Space]
	public GameObject _goBlade,_goBladeRev;
	bool posLock=false;
	GameObject NewBullet,mgobulletshot;

	public float mfLifeTIme=500;
	private int bulletNO;
	int miGunNo;
	public float mfCurrrentLife;
	/// <summary>
	/// Forces the body kinematic so physics does not fight the scripted movement until death.
	/// </summary>
	void OnEnable()
	{
		DroneRB = gameObject.GetComponent<Rigidbody>();
		if(!DroneRB.isKinematic)
			DroneRB.isKinematic=true;

		T_aiTarget = GameObject.FindWithTag("Player").transform;
		mbAlive=true;	
	}

	void OnshootCommandFunction()
	{
		mbshoot=true;
	}
	void Update () {
		if(!mbAlive)
		{
			// Once dead, any running iTween is removed each frame so it cannot move the falling
			// body.
			if(gameObject.GetComponent<iTween>())
			{
				Destroy(gameObject.GetComponent<iTween>());
			}
			return;
		}
		
		// Space kills the boss at once, in the editor only.
#if UNITY_EDITOR
		if(Input.GetKeyDown(KeyCode.Space))
		{
			DeathAnimation();
		}
#endif
		
		MoveDrone();
		if(!MbReached)
			transform.LookAt(mtEndpos.transform);
		FloatingDrone();
		BladeRotation();
	}
	void MoveDrone()
	{ 
		// Below 0.97 the path adds the curve offset on all three axes; past it only x and z are
		// offset, so the final approach settles in height.
		if(mfTime<0.97f)
		{ 
			if(MbReached){return;}			
			transform.position=LiearMove(mtStartPos.position,mtEndpos.position,mfTime);	
			mvCurrentPos=transform.position;
			// The same curve value is added to each axis, so the offset moves along a diagonal
			// rather than bending on one axis.
			mvCurrentPos.z+=MyPathCurve[0].Evaluate(mfTime);
			mvCurrentPos.y+=MyPathCurve[0].Evaluate(mfTime);
			mvCurrentPos.x+=MyPathCurve[0].Evaluate(mfTime);
			transform.position=mvCurrentPos;		
			mfTime+=Time.deltaTime*mfSpeedVal;	
		}

		if(mfTime>0.97f && mfTime <=1)
		{
			if(MbReached){return;}
			
			transform.position = LiearMove(mtStartPos.position,mtEndpos.position,mfTime);
			
			mvCurrentPos=transform.position;
			mvCurrentPos.z+=MyPathCurve[0].Evaluate(mfTime);
			mvCurrentPos.x+=MyPathCurve[0].Evaluate(mfTime);
			
			transform.position=mvCurrentPos;		
			// Halving the step slows the last 3% of the path, e.g. speed 0.5 at 60 fps gives about
			// 0.004 per frame instead of 0.008.
			mfTime+=Time.deltaTime*mfSpeedVal/2;	
			
		}
	}
	/// <summary>
	/// Unclamped lerp: pTime 0 gives the start, 1 gives the end, values past 1 overshoot.
	/// </summary>
	Vector3 LiearMove(Vector3 pStartpos,Vector3 pEndpos,float pTime)
	{
		return (pStartpos + (pEndpos - pStartpos) * pTime);
	}

	void OnDrawGizmos()
	{ 
		for(int i=0;i<PathPoint.Length;i++)
		{	
			if(PathPoint[i]!=null)
			{
				Gizmos.color = Color.green;
				
				Gizmos.DrawWireSphere(PathPoint[i].position ,0.2f);
			}
			else{
				print("Not thre");}
		} 
	}
	void FloatingDrone()
	{
		// Arrival is measured against the last PathPoint, not mtEndpos, so the two should be
		// placed close together.
		float distance=Vector3.Distance(mvCurrentPos,PathPoint[PathPoint.Length-1].transform.position);
		if((distance<2)&& MbReached==false)
		{ 
			// MbReached makes this block run only once; it starts the sway loop and the shooting
			// loop.
			MbReached=true;		
			mvTempos=PathPoint[PathPoint.Length-1].transform.position;				
			StartCoroutine(DelayForRando(mvTempos));
			StartCoroutine(ShootingFreaquency(mfDelayForShoot));
			OnshootCommandFunction();
			
		}
		if(MbReached)
		{
			SmoothLooAtrotation();
			mvCurrentPos=Vector3.Lerp(transform.position,mvTempos,10*Time.deltaTime);
		}
	}
	IEnumerator DelayForRando(Vector3 pos)
	{ 
		yield return new WaitForSeconds(Delay);
		// Integer Random.Range excludes the max, so Delay is always 3 seconds.
		Delay=Random.Range(3,4);
		if(posLock)
		{
			iTween.RotateTo(gameObject,iTween.Hash("z",Random.Range(10,-15),"time",Delay,"easetype",iTween.EaseType.easeOutExpo));	
			iTween.MoveTo(gameObject,iTween.Hash("y",mvTempos.y+Random.Range(2f,-2f),"x",mvTempos.x+Random.Range(2f,-2f),"time",Delay,"easetype",iTween.EaseType.easeOutExpo));
		} 
		// Restarts itself each cycle, so the sway runs for as long as the object lives.
		StartCoroutine(DelayForRando(pos));
	}	
	public override void DeathAnimation()
	{
		base.DeathAnimation();
		
		mbAlive=false;	
		DroneRB.isKinematic=false;
		if(gameObject.GetComponent<iTween>())
		{
			Destroy(gameObject.GetComponent<iTween>());
		}
		Explosion=Instantiate (_DroneExplossion, gameObject.transform.position, Quaternion.identity);
		Explosion.transform.parent=gameObject.transform;
		// Random.Range returns the same range whichever argument is larger, so these push in
		// either direction.
		DroneRB.AddForce(Random.Range(0.5f,-0.5f),0,Random.Range(-0.5f,0.5f),ForceMode.Impulse);
		DroneRB.AddTorque(0,Random.Range(5, -5),0,ForceMode.Impulse); 
		
		// Leaves a second for the body to fall before the blast cleanup.
		Invoke("BlastEffect",1.0f);
	}
	void BlastEffect()
	{
		if(gameObject!=null)
		{
			Destroy(Explosion, 3f);
			Destroy(gameObject,0.5f);
		}
	}
	void BladeRotation()
	{	
		_goBlade.transform.Rotate(new Vector3(0,30,0),Space.Self);
		_goBladeRev.transform.Rotate(new Vector3(30,0,0),Space.Self);
	}
	void SmoothLooAtrotation()
	{
		if(!posLock)
		{
			Quaternion Lookat= Quaternion.LookRotation(T_aiTarget.position-gameObject.transform.position);
			transform.rotation=Quaternion.Slerp(gameObject.transform.rotation,Lookat,1*Time.deltaTime);
			// Queued once; POslockFunction then sets posLock and starts its shooting loop.
			if(!IsInvoking("POslockFunction"))
				Invoke("POslockFunction",2.5f);
		}
	}
	
	void POslockFunction()
	{
		posLock=true;
		StartCoroutine(ShootingFreaquency(0.5f));
	}
	public override IEnumerator ShootingFreaquency(float mDelay)
	{  
		bulletNO ++; 
		// Only every eighth call fires a bullet, which thins out the overlapping shooting loops.
		if(bulletNO % 8 ==0)
		{
			// With an even count or a single gun, gun 0 fires; with an odd count above one, gun 0
			// or 1 is picked.
			if(GunPointList.Count % 2 ==0 || GunPointList.Count ==1)
			{
				miGunNo=0;
			}
			else
			{miGunNo=UnityEngine.Random.Range(0,2);}
			float random = UnityEngine.Random.Range(-mfGunAccuracy,mfGunAccuracy);
			NewBullet =Instantiate(_goBulletPrefab,GunPointList[miGunNo].position, Quaternion.identity);
			mgobulletshot=Instantiate(_bulletShot,GunPointList[miGunNo].position, Quaternion.identity);
			mgobulletshot.GetComponent<ParticleSystem>().Play();
			Vector3 randomize = new Vector3(T_aiTarget.position.x+random,	T_aiTarget.position.y+random,	T_aiTarget.position.z+random);
			NewBullet.GetComponent<Rigidbody>().AddForce((randomize-GunPointList[miGunNo].position).normalized * pmfBulletSpeed);
			Destroy(NewBullet,1);Destroy(mgobulletshot,1);
			StartCoroutine(GunBlinkEffect(GunPointList[miGunNo].transform.gameObject));
		}
		
		// Waits the shared sway Delay, not mDelay, so the rate follows the sway cycle.
		yield return new WaitForSeconds(Delay);
		if(mbAlive)
		{
			StartCoroutine(ShootingFreaquency(Delay));
		}
	}
	
	void DeletingGun()
	{
		Destroy(GunPointList[0].gameObject);
		// When the last gun is gone the boss dies.
		GunPointList.Remove(GunPointList[0].transform);
		if(GunPointList.Count ==0)
		{
			DeathAnimation();
		}
		
	}
	IEnumerator GunBlinkEffect(GameObject obj)
	{	
		if(obj!=null)
		{
			obj.GetComponent<MeshRenderer>().enabled=true;
		}
		yield return new WaitForSeconds(0.1f);
		if(obj!=null)
		{
			obj.GetComponent<MeshRenderer>().enabled=false;
		}
		
	}	
	public override void TriggerPress()
	{}
	public override void OnUpdateHealthCount()
	{
		// Each hit takes the assault bullet damage; the bar shows the remaining fraction of
		// mfLifeTIme.
		mfCurrrentLife-=StaticVariables.i_Assault_BulletDamage;
		 
		float lifebarLife=mfCurrrentLife/mfLifeTIme;
		ImLifeBar.fillAmount=lifebarLife;
		print(lifebarLife+"life time");
		// Below 0.1% life the boss dies.
		if(lifebarLife<0.001f)
		{
			DeathAnimation();
		}
		else{
		
			if(mbAlive)
			{
				base.OnUpdateHealthCount();
			}
		}
		CheckForCanvas();	
	}

	void CheckForCanvas()
	{
		if(mfCurrrentLife<=0)
		{
			if(LifeBar_Canvas!=null)
			{
				LifeBar_Canvas.SetActive(false);
			}
			
			
		}
	}
}
