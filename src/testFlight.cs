/*
 * Drives a flying enemy built on AI_ActionsScript. It flies point to point along FLightPath with
 * iTween, and at the last point it turns to face the player, starts hovering and fires from its
 * gun points in a repeating coroutine while the popup state is InGame. Each OnUpdateHealthCount
 * call removes a fifth of its life and updates the fill bar. On death it explodes, throws its
 * parts with physics, adds score and removes itself from the AI manager's list. The flags
 * mbReached, mbMove, mbshoot, posLock and mbAlive, shared between Update and the coroutines, order
 * these phases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class testFlight : AI_ActionsScript{

	bool mbReached;
    int miNextpoint;
    public GameObject Rotor1;
    public GameObject Rotor2;
    public List<Transform> FLightPath = new List<Transform>();
    float mfmoveSpeed = 4f;
    bool mbMove = true;
    float mfDelay = 3f;
    bool mbshoot = false;
    bool posLock = false;
    Vector3 mvTempos;
    Coroutine Shootingcorotine;
    Rigidbody DroneRB;
    public List<Transform> GunPointList;
    GameObject NewBullet;
    int bulletNO;
    int miGunNo;
    bool mbAlive = false;
    GameObject BulletEXp;
    GameObject Explosion;
	[Space]
	public GameObject[] ChopperParts;
    public float mfCurrrentLife;
    public float mfLifeTIme = 500;
    // Use this for initialization
    void Start () {
        mfCurrrentLife = mfLifeTIme;
    }

    void OnEnable()
    {
        T_aiTarget = GameObject.Find("PlayerLookAt").transform;
        mbAlive = true;

        // GunPoint entries are appended to GunPointList each time the object is enabled.
        for (int i = 0; i < GunPoint.Length; i++)
        {
            GunPointList.Add(GunPoint[i]);
        }
    }

    public IEnumerator NextPontCheck(float delay=0f)
    {
        yield return new WaitForSeconds(delay);
        // The index only advances after Setfinish has flagged arrival, and never past the last
        // point; until then the same MoveTo toward the current point is issued again.
        if (mbReached)
        {
            if (miNextpoint < FLightPath.Count - 1)
            {
                miNextpoint++;
                mbReached = false;

            }
        }

        // Each leg takes mfmoveSpeed seconds (4), so the value acts as a duration; when the leg
        // completes, Setfinish is called on this object.
        iTween.MoveTo(gameObject, iTween.Hash("position", FLightPath[miNextpoint].transform.position, "easetype", iTween.EaseType.linear, "time", mfmoveSpeed, "oncomplete", "Setfinish", "oncompletetarget", gameObject));

        iTween.RotateTo(gameObject, iTween.Hash("rotation", FLightPath[miNextpoint].transform.eulerAngles, "easetype", iTween.EaseType.linear, "time", mfmoveSpeed));
        yield return new WaitForSeconds(0);
        // The coroutine restarts itself every frame while mbMove holds; Update clears mbMove when
        // the last index is reached.
        if(mbMove)
        {
            StartCoroutine (NextPontCheck (0));
        }
     }

    void Setfinish()
    {
        mbReached = true;

    }

    void RotorFunction()
    {
        if (Rotor2 != null && Rotor1 !=null)
        {

            Rotor1.transform.Rotate(0, 10, 0);
            Rotor2.transform.Rotate(30, 0, 0);
        }

    }
    // Update is called once per frame
    void Update () {

        // SmoothLooAtrotation runs only while miNextpoint is the last index, and it resets
        // miNextpoint to 0 when firing starts.
        if (miNextpoint == FLightPath.Count - 1)
        {
            mbMove = false;
            SmoothLooAtrotation();
        }
        
        if (StaticVariables.mPopUpState == ePOPUP_STATE.InGame)
        {
            // Firing only restarts here once SmoothLooAtrotation has set mbshoot (and miNextpoint
            // to 0) on facing the player.
            if(Shootingcorotine == null && miNextpoint==0 && mbshoot)
            {
                print ("calling in updates ");
                Shootingcorotine = StartCoroutine(ShootingFreaquency(mfDelayForShoot));
            }
        }
        else {
            // Leaving InGame drops the handle, so on returning to InGame the check above can start
            // a new firing loop.
            Shootingcorotine = null;
        }

       

        RotorFunction();
        DeletingGun();
    }


    void SmoothLooAtrotation()
    {
        if (!posLock)
        {
            Quaternion targetRotation = Quaternion.LookRotation(T_aiTarget.position - gameObject.transform.position);
            // A Slerp factor of deltaTime turns a fraction of the remaining angle each frame, so
            // the turn slows as it closes in.
            transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, targetRotation, 1f * Time.deltaTime);

            float yAngle = Quaternion.Angle(transform.rotation, targetRotation);
            // Within 2 degrees the hover and firing start, once; the turn goes on until the angle
            // drops under 0.1 and posLock stops it.
            if (yAngle < 2 && !mbshoot)
            {
                mbshoot = true;
                miNextpoint = 0;
                print("calling after  set pos");
                mvTempos = transform.position;

                if (gameObject.GetComponent<iTween>())
                {
                    // Removing the running iTween stops the path move so the hover tweens take
                    // over from the position saved in mvTempos.
                    Destroy(gameObject.GetComponent<iTween>());
                }
                StartCoroutine(FloatingEffect());
                Shootingcorotine = StartCoroutine(ShootingFreaquency(mfDelayForShoot));
            }
            if (yAngle < 0.1f)
            {
                posLock = true;
            }
        }
    }

    IEnumerator FloatingEffect()
    {
        yield return new WaitForSeconds(mfDelay);
        // A dead ship hovers no more.
        if (!mbAlive)
            yield break;
        //rotation
        iTween.RotateTo(gameObject, iTween.Hash("z", Random.Range(10, -15), "time", mfDelay, "easetype", iTween.EaseType.easeInOutSine));
        // Random.Range(2f, -2f) gives an offset between -2 and 2, so x and y end within 2 units of
        // the saved hover point.
        iTween.MoveTo(gameObject, iTween.Hash("y", mvTempos.y + Random.Range (2f, -2f),"x", mvTempos.x+ Random.Range (2f, -2f), "time", mfDelay,"easetype",iTween.EaseType.easeInOutSine));  
        // Loops while alive, one hover tween per mfDelay seconds.
        StartCoroutine(FloatingEffect());
    }
    public override IEnumerator ShootingFreaquency(float mDelay)
    {
        // Only every tenth call fires, on calls 10, 20, 30 and so on; with mDelay of d seconds,
        // one shot leaves every 10·d seconds.
        bulletNO++;
        if (bulletNO % 10 == 0)
        {
            // With an even count or a single gun point, gun 0 fires; with an odd count above one,
            // gun 0 or 1 is picked at random.
            if (GunPointList.Count % 2 == 0 || GunPointList.Count == 1)
            {
                miGunNo = 0;
            }
            else
            {
                miGunNo = Random.Range(0, 2);
            }


            // One random offset within ±mfGunAccuracy is added to all three target coordinates, so
            // misses lie along the x=y=z diagonal.
            float fInaccuracy = Random.Range(-mfGunAccuracy,mfGunAccuracy);
            // Vector3.back is (0,0,-1), so subtracting it places the bullet one unit along world
            // +z from the gun point.
            NewBullet = Instantiate(_goBulletPrefab, GunPointList[miGunNo].position - Vector3.back * 1, Quaternion.identity);

            BulletEXp = Instantiate(_bulletShot, GunPointList[miGunNo].position - Vector3.back * 1, Quaternion.identity);
            BulletEXp.GetComponent<ParticleSystem>().Play();


            Vector3 tempvect = new Vector3(T_aiTarget.position.x + fInaccuracy, T_aiTarget.position.y + fInaccuracy, T_aiTarget.position.z + fInaccuracy);
            // The force is the normalized gun-to-target direction times pmfBulletSpeed, so it does
            // not grow with distance.
            NewBullet.GetComponent<Rigidbody>().AddForce((tempvect - GunPointList[miGunNo].position).normalized * pmfBulletSpeed);
            Destroy(BulletEXp, 0.2f);

            StartCoroutine(GunBlinkEffect(GunPointList[miGunNo].transform.gameObject));

        }
        yield return new WaitForSeconds(mDelay);
            
		// Firing stops on death or once the popup state leaves InGame; Update can start it again.
		if (mbAlive && StaticVariables.mPopUpState == ePOPUP_STATE.InGame)
        {
            StartCoroutine(ShootingFreaquency(mDelay));
        }
    }

    IEnumerator GunBlinkEffect(GameObject obj)
    {
        obj.SetActive(true) ;
        yield return new WaitForSeconds(0);
    }
    void DeletingGun()
    {
    }


    public override void TriggerPress()
    {
        DeletingGun();
    }
    public override void DeathAnimation()
    {
        base.DeathAnimation();
        // Clearing mbAlive ends the shooting and hover loops at their next step.
        mbAlive = false;
        if (gameObject.GetComponent<iTween>())
        {
            Destroy(gameObject.GetComponent<iTween>());
        }
        Explosion = Instantiate(_DroneExplossion, gameObject.transform.position, Quaternion.identity);
        // Parenting keeps the explosion on the ship; BlastEffect destroys both after 3 s.
        Explosion.transform.parent = gameObject.transform;
        Invoke("BlastEffect", .1f);


    }

    void BlastEffect()
    {



        if (gameObject != null)
        {
			for (int i = 0; i < ChopperParts.Length; i++) {
				// Parts without a Rigidbody get one so physics moves them; each gets a random
				// sideways impulse and a random spin.
				if (!ChopperParts [i].GetComponent<Rigidbody> ()) {
					ChopperParts[i].AddComponent<Rigidbody>();
				}
				ChopperParts [i].gameObject.GetComponent<Rigidbody> ().AddForce (Random.Range(-1f, 1f),0  , Random.Range(-1f, 1f), ForceMode.Impulse);
				ChopperParts [i].gameObject.GetComponent<Rigidbody> ().AddTorque (Random.Range(-1f, 1f),Random.Range(-1f, 1f)  , Random.Range(-1f, 1f), ForceMode.Impulse);
                  
			}

            // Score and list removal happen at 2 s, before the object is destroyed at 3 s.
            Invoke("DestroyAfterDelay", 2);
            Destroy(Explosion, 3);
            Destroy(gameObject, 3);
        }
    }
    void DestroyAfterDelay()
    {
        InGameUIManager.Instance.UpdateScoreForLevel(7500);
        AI_managerScripts.Instance.AI_CharactersList.Remove(this.gameObject);
        
    }

    public override void OnUpdateHealthCount()
    {
        // Each call removes a fifth of mfLifeTIme: from 500, life goes 400, 300, 200, 100, 0, so
        // the fifth call drops the fill under 0.001.
        mfCurrrentLife -= mfLifeTIme / 5;
        Debug.Log("DEATH:::" + mfCurrrentLife);
        float fFillValue = mfCurrrentLife / mfLifeTIme;
        ImLifeBar.fillAmount = fFillValue;
        // At zero fill the ship is marked dead and the base handler is skipped; it runs only while
        // still alive.
        if (fFillValue < 0.001f)
        {
            mbAlive = false;
        }
        else if(mbAlive)
        {
            base.OnUpdateHealthCount();

        }

        CheckForCanvas();
        
    }
    void CheckForCanvas()
    {
        // The life bar canvas is hidden once life reaches zero or below.
        if (mfCurrrentLife <= 0)
        {
            if (LifeBar_Canvas != null)
                LifeBar_Canvas.SetActive(false);
        }
    }
}
