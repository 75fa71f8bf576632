/*
 * Tracks the hit points of one detachable gun on either a robot or a chopper boss, chosen by
 * mbRobot, and removes the gun when they run out. Start splits the parent's total lifetime among
 * its guns. Each hit method subtracts the shared bullet damage. At zero it takes the gun out of
 * the parent's GunPointList, spawns explosion effects and reports the hit to the parent's health
 * logic. On the chopper path, an emptied gun list also triggers the parent's death.
 */
using UnityEngine;

public class AI_GunScripts : MonoBehaviour {

	
	public GameObject _goGun;
	float LifeVal;
	
	public int GunNo;
    public GameObject _goParticle;
    public GameObject _goExlp;
    public bool mbRobot;
	GameObject goexplossion;
	void OnEnable()
	{
	
	}
	
	// Use this for initialization
	void Start () {
        {
            if (mbRobot)
            {
                // The robot's lifetime is split into one more share than it has guns: 300 over two
                // guns gives 100 per gun. The robot's current life is also reset to full.
                LifeVal = gameObject.GetComponentInParent<AI_RobotScript>().mfLifeTIme / (gameObject.GetComponentInParent<AI_RobotScript>().GunPointList.Count + 1);
                gameObject.GetComponentInParent<AI_RobotScript>().mfCurrrentLife = gameObject.GetComponentInParent<AI_RobotScript>().mfLifeTIme;

            }
            else
            {
                // A chopper gun gets an equal share with no extra: 300 over three guns gives 100
                // each.
                LifeVal = gameObject.GetComponentInParent<testFlight>().mfLifeTIme / gameObject.GetComponentInParent<testFlight>().GunPointList.Count;
            }
        }
	}
	

	// Update is called once per frame
	void Update () {
	
	}
    GameObject DeletedGun;
	public void RedusingGunLife()
	{
        if (mbRobot)
        {
            LifeVal -= StaticVariables.i_Assault_BulletDamage;
            if (LifeVal < 1)
            {
                print(" bullet hitting on my gun      " + LifeVal);
                if (gameObject.GetComponentInParent<AI_RobotScript>().GunPointList.Count > 1)
                {
                    // GunNo counts from 1, so gun 1 maps to index 0.
                    Destroy(gameObject.GetComponentInParent<AI_RobotScript>().GunPointList[GunNo - 1].gameObject);
                    gameObject.GetComponentInParent<AI_RobotScript>().GunPointList.Remove(gameObject.GetComponentInParent<AI_RobotScript>().GunPointList[GunNo - 1].transform);
                }
                else
                {
                    // With a single gun left, index 0 is removed whatever GunNo is.
                    Destroy(gameObject.GetComponentInParent<AI_RobotScript>().GunPointList[0].gameObject);
                    gameObject.GetComponentInParent<AI_RobotScript>().GunPointList.Remove(gameObject.GetComponentInParent<AI_RobotScript>().GunPointList[0].transform);
                }
                if (_goGun.gameObject != null)
                {
                    _goGun.SetActive(false);
                }

				// Gun 1 shows the left side effect; any other number shows the right.
				if(GunNo == 1)
				{
					gameObject.GetComponentInParent<AI_RobotScript>().leftSideEffect.SetActive(true);
					goexplossion = Instantiate(_goExlp,GetComponentInParent<AI_RobotScript>().leftSideEffect.gameObject.transform.position, Quaternion.identity);
				}
				else
				{
					gameObject.GetComponentInParent<AI_RobotScript>().RightSideEffect.SetActive(true);
					goexplossion = Instantiate(_goExlp,GetComponentInParent<AI_RobotScript>().RightSideEffect.gameObject.transform.position, Quaternion.identity);
				}
            }

			Destroy(goexplossion,2.0f);

            gameObject.GetComponentInParent<AI_RobotScript>().OnUpdateHealthCount();
        }
	}
	public void ChopperBossGunDIstroying()
	{
        // A gun already at zero returns here, so further hits neither explode it again nor count
        // against the parent.
        if (gameObject == null || LifeVal < 1)
        {
            return;
        }
		LifeVal -= StaticVariables.i_Assault_BulletDamage;
		if(LifeVal <1 )
		{

			goexplossion = Instantiate(_goParticle,transform.position, Quaternion.identity);
			goexplossion.GetComponent<ParticleSystem>().Play();
			goexplossion = Instantiate(_goExlp,transform.position, Quaternion.identity);
			Destroy(goexplossion,2.0f);
			// The object is only destroyed half a second later, so the lines below still run on
			// it.
			Destroy(gameObject,.5f);		
			gameObject.GetComponentInParent<testFlight>().OnUpdateHealthCount();
			gameObject.GetComponentInParent<testFlight>().GunPointList.Remove(transform);
		}

		// This is checked on every hit, not only on a kill; an empty gun list kills the boss.
		if(gameObject.GetComponentInParent<testFlight>().GunPointList.Count == 0)
		{
			gameObject.GetComponentInParent<testFlight>().DeathAnimation();
			return;
		}
	}
}
