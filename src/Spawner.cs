using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 A pref spawn helper class which maintains pools of prefs for faster spawning
*/
public class Spawner : MonoBehaviour 
{
	/*a pref has a list,this way,when it gets out of bounds(of list), the next instantiation
	  occurs on the ((last_used_index)+1)%List.Count index, the advantage is minimal overhead in search,
	  and reuse of objects with equal probabilty*/
	public class SpPref
	{
		//note we can't have two same objects in same list
		public int ilg=0;
		/// <summary>
		/// Pool for one prefab; ilg is the index where the next search starts.
		/// </summary>
		public List<GameObject> lg=new List<GameObject>();
	}
	
	
	private static Spawner _instance;
	
	public Dictionary<string,SpPref> dictPref=new Dictionary<string,SpPref>();
	
	public static Spawner instance
	{
		get
		{
			if (_instance!=null)
			{
				return _instance;
			}
			
			_instance=FindObjectOfType(typeof(Spawner)) as Spawner;
			
			if (_instance!=null)
			{
				return _instance;
			}
			
			// Creates a Spawner on a new object when none exists in the scene.
			_instance=new GameObject("Spawner",new System.Type[]{typeof(Spawner)}).GetComponent<Spawner>();
			
			return _instance;
		}
	}

	/*
	 assign instance
	*/
	void Awake()
	{
		_instance=this;
	}
	
	/*
	 Add a pref with n copies to the spawner.
	*/
	public void AddPref(GameObject pref,int n)
	{
		AddPref(pref,n,false);
	}
	
	/*
	 Add a pref n copies if replace is false.
	 else omit or remove to set the total count to n
	*/
	public void AddPref(GameObject pref,int n,bool replace)
	{
		
		System.Func<GameObject> CreateObj=delegate()//helper to instantiate pref and get go
		{
			GameObject go=(GameObject)Object.Instantiate(pref);
			go.name=pref.name;
			go.transform.parent=transform;
			go.SetActive(false);
			return go;
		};
	
		if (dictPref.ContainsKey(pref.name))//add to the pref list
		{
			SpPref s=dictPref[pref.name];
			int nToCreate=0;
			
			if (replace)//replace alone
			{
				// With replace, n is the target total: e.g. 8 pooled and n=5 destroys the last 3;
				// otherwise n more are added.
				nToCreate=n-s.lg.Count;
			}
			else
			{
				nToCreate=n;
			}
			
			if (nToCreate>0)
			{
				for (int i=0;i<nToCreate;i++)
				{
					s.lg.Add(CreateObj());
				}
			}
			else if (nToCreate<0)
			{
				//kill the last n(-nToCreate)
				for (int i=0;i<-nToCreate;i++)
				{
					Destroy(s.lg[s.lg.Count-1-i]);
				}
				
				// Removes the same tail range just destroyed: start Count-3 and length 3 for that
				// example.
				s.lg.RemoveRange(s.lg.Count+nToCreate,-nToCreate);
			}
		}
		else
		{
			SpPref s=new SpPref();
			
			for (int i=0;i<n;i++)//create
			{
				s.lg.Add(CreateObj());
			}
			
			dictPref.Add(pref.name,s);
		}
	}
	
	/*
	 Instantiate the pref overloads
	*/
	public GameObject Instantiate(GameObject pref,bool setActive=true)
	{
		return Instantiate(pref,Vector3.zero,Quaternion.identity,setActive);
	}
	
	/*
	 Instantiate the Pref , search for the pref in dictionary,then dispose the first inactive
		object in the list, if none found, use: [last_used_index++]%List.Count -> saves for a search
		every time the list is exhausted.
		
		Otherwise it behaves same as Instantiate. if pref not in list, simply calls Object.Instantiate.
	*/
	public GameObject Instantiate(GameObject pref,Vector3 pos,Quaternion q,bool setActive=true)
	{
		// Pools are keyed by prefab name, so two prefabs with the same name share one pool.
		if (!dictPref.ContainsKey(pref.name)) 
		{
			Debug.LogWarning("Inst");
			return Object.Instantiate(pref,pos,q) as GameObject;
		}
		
		SpPref sp=dictPref[pref.name];
		GameObject g=null;
		
		for (int i=0;i<sp.lg.Count;i++)
		{
			// Searches starting after the last handed-out slot, so pool objects are reused in
			// turn.
			int j=(i+sp.ilg)%sp.lg.Count;//set initial index anywhere
			GameObject go=sp.lg[j];
		
			if (!go.activeInHierarchy)//if inactive return, set active
			{	
				if (setActive)
					go.SetActive(true);
				sp.ilg=(j+1)%sp.lg.Count;
				
				g=go;
				break;
			}
		}
		
		// When every copy is active, the oldest in turn is taken while still in use; an empty pool
		// would fail here.
		if (g==null)//all are active, recycle the next one
		{
			g=sp.lg[sp.ilg];
			sp.ilg=(sp.ilg+1)%sp.lg.Count;
		}
		
		g.transform.position=pos;
		g.transform.rotation=q;
		
		return g;
	}
	
	public void Disable(GameObject g)
	{
		Disable(g,0);
	}
	
	public void Disable(GameObject g,float dt)
	{
		StartCoroutine(DisableInternal(g,dt));
	}

	IEnumerator DisableInternal(GameObject g,float dt)
	{
		if (dt>0)
			yield return new WaitForSeconds(dt);
		g.SetActive(false);
		
		// Unpooled objects are only deactivated; pooled ones also go back under the spawner.
		if (!dictPref.ContainsKey(g.name)) yield break;
		
		g.transform.parent=transform;
	}
}
