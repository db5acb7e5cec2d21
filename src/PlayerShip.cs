/*
 * Moves the player's ship inside the play area from keyboard axes plus a touch pad, fires the
 * current weapon pod, and handles hits, pickups and respawning. Weapon pods sit in a list indexed
 * by WeaponType, and only the pod for the current type is active; the curWpType setter swaps them
 * and updates the star icon and countdown label. A power-up adds seconds to wpDt, which Update
 * counts down, falling back to Default at zero. A hit from an enemy or enemy projectile, without
 * shield or invisibility, takes a life and starts Respawn, whose respawning flag makes
 * OnTriggerEnter ignore everything until the flicker ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerShip : MonoBehaviour 
{
	public enum WeaponType
	{
		Default,
		Auto,
		Laser
	}
	
	public float depth = 10;
	public float speed = 0.7f;//affected by PlayArea,already normalized to [0,1]
	public float maxRollAngle = 45;
	public float hitDamage = 10;
	public float touchPadSens = 2;
	
	/// <summary>
	/// Order must follow WeaponType, since pods are found by casting the enum: wp[0] Default, wp[1]
	/// Auto, wp[2] Laser.
	/// </summary>
	public List<WeaponPod> wp = new List<WeaponPod>();//weapon pods
	
	private static PlayerShip _instance;
	private PlayerSecWp _secWp;
	
	[HideInInspector]
	public bool canControl = true;
	[HideInInspector]
	public bool respawning = false;

	/*Power up variables*/
	public Flicker flicker;
	
	private WeaponType _curWpType;
	public WeaponType initWpType;
	public float wpDt = 0;
	
	public bool retainPO = false;
	
	public UILabel wpDtLabel;
	public Transform wpStarTransform;
	
	public UITouchPad moveTP;
	
	//private
	private Camera cam;
	private BoxCollider[] boxColl;
	private Vector3 size;
	
	private bool firePressed = false;

	public bool invisible_on=false;
	public bool shield_on=false;
	//the way this changeing wp works is, we are storing all weapons in a list, and they are active or deactive
	//we change _currWpType and active/deactive according to this change
	
	public static PlayerShip instance
	{
		get 
		{
			if (_instance!=null)
				return _instance;
			
			_instance=FindObjectOfType(typeof(PlayerShip)) as PlayerShip;
			return _instance;
		}
	}
	
	public PlayerSecWp secWp
	{
		get
		{
			if (_secWp!=null) return _secWp;
			_secWp=GetComponent<PlayerSecWp>();
			return _secWp;
		}
	}
	
	public WeaponType curWpType
	{
		set
		{
			// Pods swap only with control and a real change, but the label below is shown for any
			// non-Default value, so picking up the current type again still shows its countdown.
			if (canControl&&_curWpType!=value)
			{
				wp[(int)_curWpType].gameObject.SetActive(false);
				
				_curWpType=value;
				
				wp[(int)_curWpType].gameObject.SetActive(true);
				
				//change star
				if (value!=WeaponType.Default)
				{
					if (wpStarTransform.childCount>0)
					{
						// The previous star goes back to DepthSpawner so the slot keeps a single
						// icon.
						DepthSpawner.instance.Disable(wpStarTransform.GetChild(0).gameObject);
					}
					// Stars start at Auto, hence value-1: Auto uses entry 0, Laser entry 1.
					GameObject go=(GameObject)Instantiate(CollectableManager.instance.guiStarPref[(int)value-1]);
					go.transform.parent=wpStarTransform;
					go.transform.setLocalOrigin();
				}
				else
				{
					wpDtLabel.transform.parent.gameObject.SetActive(false);
				}
			}
			if (value!=WeaponType.Default)
			{
				wpDtLabel.transform.parent.gameObject.SetActive(true);
				wpDtLabel.transform.parent.SendMessage("Show");
			}
		}
	}
	
	public WeaponPod curWp
	{
		get { return wp[(int)_curWpType]; }
	}
	
	// Use this for initialization
	void Start () 
	{
		_instance=this;
		
		cam=Camera.main;
		transform.rotation=Quaternion.identity;
		
		size=gameObject.getWorldBounds(false).size;
		
		transform.position=PlayArea.instance.getPointOnEdge(PlayArea.EdgeDir.Left,0,-size.x/2).SetZ(depth);
		
		boxColl=GetComponentsInChildren<BoxCollider>();
		
		// _curWpType still holds its default, Default, here, so every pod but the Default one is
		// switched off before the setter applies initWpType.
		foreach (WeaponPod p in wp)
		{
			if (p!=curWp) p.gameObject.SetActive(false);
		}
		
		wpDtLabel.transform.parent.gameObject.SetActive(false);
		curWpType=initWpType;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Facing is forced to +x every frame.
		transform.rotation=Quaternion.LookRotation(Vector3.right,Vector3.up);
		
		if (canControl)
		{
			Vector2 tSpeed=moveTP.touchDir*touchPadSens;
			
			float y=Input.GetAxis("Vertical")+tSpeed.y;
			float x=Input.GetAxis("Horizontal")+tSpeed.x;
			
			// Moving in normalized play-area units makes speed a fraction of the area per second:
			// input 1, speed 0.7, deltaTime 0.02 adds 0.014.
			Vector3 p=PlayArea.instance.WorldToPlayArea(transform.position);
		
			p.x+=x*speed*Time.deltaTime;
			p.y+=y*speed*Time.deltaTime;
			
			transform.position=PlayArea.instance.PlayAreaToWorld(p);
			// The clamp uses the ship's size so the whole hull stays inside.
			transform.position=PlayArea.instance.RestrictInBounds(transform.position,size);
			
			// Roll follows vertical input: y of 1 tilts by maxRollAngle, 45 degrees by default.
			transform.GetChild(0).localRotation=Quaternion.AngleAxis(y*maxRollAngle,Vector3.forward);
		
			//Wp countdown
			if (_curWpType!=WeaponType.Default)
			{
				wpDt-=Time.deltaTime;
				if (wpDt<=0) 
				{
					curWpType=WeaponType.Default;	
				}
				
				// F0 rounds, so 2.6 seconds left shows as 3.
				wpDtLabel.text=wpDt.ToString("F0");
			}

			//fire weapon
			if (curWp.mode==WeaponPod.Mode.Manual)
			{
				// Manual pods get start and end on press and release; other pods fire on the Fire1
				// press frame or every frame the touch button holds firePressed.
				if (Input.GetButtonDown("Fire1")) {
					curWp.FireStart();	
				}
				if (Input.GetButtonUp("Fire1")) {
					curWp.FireEnd();	
				}
			}
			else 
			{
				if (Input.GetButtonDown("Fire1")||firePressed)
					curWp.Fire();
			}
		}
		
		//adjust boxcoll to match depth,update view frustum too
		cam.farClipPlane=DepthSpawner.instance.depthRange.v1;
	
		// Colliders are stretched backward along -x over the whole depth range, in local units: v1
		// 100 with scale 2 gives size 50 and center -25.
		float d=DepthSpawner.instance.depthRange.v1/transform.localScale.x;
		foreach (BoxCollider col in boxColl)
		{
			col.center=new Vector3(-d/2,col.center.y,col.center.z);
			col.size=new Vector3(d,col.size.y,col.size.z);
		}
	}
	
	/// <summary>
	/// Touch-button counterpart of Fire1; FireRel below undoes it.
	/// </summary>
	void FirePress()
	{
		firePressed=true;
		if (curWp.mode==WeaponPod.Mode.Manual)
		{
			curWp.FireStart();
		}
	}
	
	void FireRel()
	{
		firePressed=false;
		if (curWp.mode==WeaponPod.Mode.Manual)
		{
			curWp.FireEnd();
		}
	}

	public void AddPO(WeaponType type, float dt)
	{
		// Time stacks across types: 5 seconds left plus a 10-second pickup gives 15.
		wpDt+=dt;
		curWpType=type;
	}
	
	void OnTriggerEnter(Collider c)
	{
		// Pickups are ignored too while respawning.
		if (respawning) return;
		if (c.CompareTag("Enemy")&&!shield_on&&!invisible_on)
		{
			TakeLife();
			EnemyAbs enemy=c.GetComponentInParent<EnemyAbs>();
			if (null==enemy) return;
			enemy.SendMessage("Hit",new HitInfo(hitDamage));
		}

		else if (c.CompareTag("Enemy")&&shield_on)
		{
			EnemyAbs enemy=c.GetComponentInParent<EnemyAbs>();
			if (null==enemy) return;
			// A shielded ram deals a fixed 1000 damage instead of hitDamage.
			enemy.SendMessage("Hit",new HitInfo(1000));
		}

		else if (c.CompareTag("EnemyProj")&&shield_on)
		{
			DepthSpawner.instance.Disable(c.gameObject);
			DepthSpawner.instance.Instantiate(Manager.instance.sparksPref,transform.position,Quaternion.identity,true);
		}

		else if (c.CompareTag("EnemyProj")&&(!shield_on)&&(!invisible_on))
		{
			TakeLife();
			DepthSpawner.instance.Disable(c.gameObject);
		}
		else if (c.CompareTag("Collect"))
		{
			c.SendMessage("Collect",SendMessageOptions.DontRequireReceiver);
		}		
		else if (c.CompareTag("PO"))
		{
			c.SendMessage("TakePO",SendMessageOptions.DontRequireReceiver);
		}
		else if (c.CompareTag("Enemy")&&invisible_on)
		{
			Debug.Log("enemy se hua");
		}
		else if (c.CompareTag("EnemyProj")&&invisible_on)
		{
			Debug.Log("enemy ki goli se hua");
		}
	}
	
	void TakeLife()
	{
		BackBone.instance.RemoveLife();
		//add small explosion
		DepthSpawner.instance.Instantiate(Manager.instance.expSmallPref,transform.position,Quaternion.identity,true);
		
		StartCoroutine(Respawn(1));
	}

	IEnumerator Respawn(float delay)
	{
		respawning=true;
		if (!retainPO)
		{
			// Must run before canControl is set false, since the setter ignores changes without
			// control. The time left goes with the weapon.
			curWpType=WeaponType.Default;
			wpDt=0;
		}
		canControl=false;
		
		// The ship's renderer object is hidden during the delay.
		flicker.flickerRend.gameObject.SetActive(false);
		yield return new WaitForSeconds(delay);
		
		flicker.flickerRend.gameObject.SetActive(true);
		canControl=true;
		
		// Waiting for the full flicker keeps hits ignored until it ends.
		yield return StartCoroutine(flicker.DoFlicker());
		respawning=false;
	}
}
