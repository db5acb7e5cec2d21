using UnityEngine;

/// <summary>
/// Rotates open by ang degrees, fires the held missile when asked, then rotates back and disables
/// itself.
/// </summary>
public class MissileLauncher : MonoBehaviour 
{
	public float ang=60;
	public float wsp=90;
	public bool compensateTimeScale=true;
	
	public Transform spawnPos;
	public Transform target;
	public GameObject hitCallBack;
	
	//sound
	public AudioSource audioSource;
	public AudioClip fireSound;
	public float fireVolume=0.5f;
	
	private Quaternion q0;
	
	private bool open=false;
	private float x=0;
	
	private Missile mis;
	
	private bool fireDelay;
	private bool fired;
	
	// Use this for initialization; Awake runs before the first OnEnable, which uses q0
	void Awake () 
	{
		q0=transform.rotation;
	}
	
	void OnEnable()
	{
		open=false;
		x=0;
		fireDelay=fired=false;
		transform.rotation=q0;
		
		// An unfired missile still held from a launch that was cut short is used again.
		if (mis!=null&&mis.transform.parent!=transform)
			mis=null;
	}
	
	void OnDisable()
	{
		// Turned off before it fired: the launch is reported as failed, as a missile's miss is.
		if (fireDelay&&hitCallBack!=null)
			hitCallBack.SendMessage("HitFailed");
	}
	
	// Update is called once per frame
	void Update () 
	{
		float dt=Time.deltaTime;
		
		// Dividing by timeScale keeps the opening speed in real time during slow motion; it is
		// skipped at zero to avoid dividing by zero.
		if (compensateTimeScale&&Time.timeScale!=0)
			dt/=Time.timeScale;
		//create missile if not yet
		if (mis==null)
		{
			GameObject go=DepthSpawner.instance.Instantiate(Manager.instance.getProjPref(Manager.ProjectileType.PlayerMissile,0),spawnPos.position,Quaternion.LookRotation(Vector3.right,Vector3.up),true);
			mis=go.GetComponent<Missile>();
			
			// The missile is parented so it turns with the launcher until fired.
			go.transform.parent=transform;
		}
		if (!open)
		{
			float a=wsp*dt;
			transform.rotation=Quaternion.AngleAxis(a,Vector3.forward)*transform.rotation;
			x+=a;
			
			// x may overshoot ang by up to one frame's step; closing runs until x<=0, so it
			// returns to the start angle.
			if (x>ang)
			{
				open=true;
			}
		}
		else
		{
			// A Fire() before the launcher is fully open is kept and used once it opens.
			if (fireDelay)
			{
				FireNow();
			}
			if (fired)
			{
				float a=-wsp*dt;
				transform.rotation=Quaternion.AngleAxis(a,Vector3.forward)*transform.rotation;
				x+=a;
				
				if (x<=0)
				{
					open=false;
					gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void Fire()
	{
		if (fired) return;//once is enough or the missile would be reversed
		
		//open and then fire
		fireDelay=true;
	}
	
	private void FireNow()
	{
		mis.transform.parent=DepthSpawner.instance.transform;
		mis.Begin(target);
		mis.hitCallBack=hitCallBack;
		
		//play sound
		if (audioSource!=null&&fireSound!=null)
		{
			audioSource.PlayOneShot(fireSound,fireVolume);
		}
		
		fired=true;
		fireDelay=false;
	}
}
