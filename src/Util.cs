using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Range
{
	public float v0;
	public float v1;
	
	public Range(float a,float b)
	{
		v0=a;
		v1=b;
	}
	
	public Range(Range r)
	{
		v0=r.v0;
		v1=r.v1;
	}
	
	public float d
	{
		get	{ return v1-v0;	}
	}
	
	/// <summary>
	/// Both ends count as inside.
	/// </summary>
	public bool Contains(float v)
	{
		return (v>=v0 && v<=v1);
	}	
}

[System.Serializable]
public class Flicker
{
	public MeshRenderer flickerRend;/*the renderer to use for flicker*/
	
	public string colorProp="_TintColor";
	public Material mat;/*can choose a different material for flicker*/

	public float flickerDt=1;
	public float flickerFreq=10;
	public float flickerMaxAlpha=0.7f;
	public float flickerMinAlpha;
	public float flickerFinalAlpha=0.5f;
	
	public IEnumerator DoFlicker()
	{
		// The original material is restored at the end; changes go to sharedMaterial, so every
		// renderer sharing it flickers.
		Material mat0=flickerRend.sharedMaterial;
		
		if (mat!=null)
		{
			flickerRend.sharedMaterial=mat;
		}
		
		float t0=Time.time;
		
		while (Time.time<t0+flickerDt)
		{
			flickerRend.sharedMaterial.SetColor(colorProp,
				flickerRend.sharedMaterial.GetColor(colorProp).SetAlpha(
				Mathf.Lerp(flickerMinAlpha,flickerMaxAlpha,Mathf.PingPong((Time.time-t0)*flickerFreq,1))));
			yield return null;
		}
		
		// The final alpha is written to the flicker material before the original is restored.
		flickerRend.sharedMaterial.SetColor(colorProp,
			flickerRend.sharedMaterial.GetColor(colorProp).SetAlpha(flickerFinalAlpha));
			
		flickerRend.sharedMaterial=mat0;
	}
}

/// <summary>
/// Dictionary kept as two parallel lists so Unity can serialize it; lookups are linear and
/// duplicate keys resolve to the first.
/// </summary>
[System.Serializable]
public class DictWithList<TKey,TValue>
{
	[SerializeField]
	List<TKey> keys=new List<TKey>();
	[SerializeField]
	List<TValue> vals=new List<TValue>();
	
	public TValue this[TKey k]
	{
		get
		{
			if (!keys.Contains(k))
			{
				throw new System.Exception("No key found:"+k);
			}
			return vals[keys.IndexOf(k)];
		}
		
		set
		{
			if (!keys.Contains(k))
			{
				throw new System.Exception("No key found:"+k);
			}
			
			vals[keys.IndexOf(k)]=value;
		}
	}
	
	public void Add(TKey k,TValue v)
	{
		keys.Add(k);
		vals.Add(v);
	}

	public void Remove(TKey k)
	{
		if (!keys.Contains(k))
		{
			throw new System.Exception("No key found:"+k);
		}
		
		int i=keys.IndexOf(k);//index
		keys.RemoveAt(i);
		vals.RemoveAt(i);
	}
	
	public int Count
	{
		get {return keys.Count;}
	}
	
	
	public bool Contains(TKey k)
	{
		return keys.Contains(k);
	}
	
	public bool Contains(TValue v)
	{
		return vals.Contains(v);
	}
	
	public TKey GetKey(TValue v)
	{
		if (!vals.Contains(v))
		{
			throw new System.Exception("No Value found:"+v);
		}
		return keys[vals.IndexOf(v)];
	}
	
	public TKey[] GetKeys()
	{
		return keys.ToArray();
	}
	
	public void ReplaceKey(TKey k,TKey k1)
	{
		if (!keys.Contains(k))
		{
			throw new System.Exception("No key found:"+k);
		}
		int i=keys.IndexOf(k);
		
		keys[i]=k1;
	}
}

/// <summary>
/// Random timer: Check() turns true once a random interval around meanDt has passed, then starts a
/// new one.
/// </summary>
public class FreqBool
{
	public float meanDt;
	private float errDt;//error around meandt*[1f-errDt,1f+errDt]
	
	private float dt;//current dt
	
	private float last=0;
	
	private int nStates;//number of states
	public int iState;//current state
	
	public FreqBool(float meanDt,float errDt,int nStates)
	{
		this.meanDt=meanDt;
		this.errDt=errDt;
		
		this.nStates=nStates;
		
		Reset();
		
		// Reset advanced iState to 1 in the constructor, so it is set back to 0.
		iState=0;
	}
	
	public FreqBool(float meanDt,float errDt):this(meanDt,errDt,1)
	{	}
	
	public FreqBool(float dt):this(dt,0)
	{	}
	
	/*check if current time has surpassed the time for which this was designed (max probabilty of event matching)*/
	public bool Check()//check the current state
	{
		if (Time.time>last+dt)
		{
			Reset();
			return true;
		}
		return false;
	}
	
	/*reset the timer within current range*/
	public void Reset()
	{
		last=Time.time;
		// errDt 0.2 with meanDt 5 gives an interval between 4 and 6 seconds.
		dt=Random.Range(meanDt*(1-errDt),meanDt*(1+errDt));
		iState=(iState+1)%nStates;
	}
}

public static class Util
{
	/// <summary>
	/// World box of g and its active children: their collider boxes with useCollider, else their
	/// renderer boxes. With none of them it is an empty box at g's position.
	/// </summary>
	public static Bounds getWorldBounds(this GameObject g, bool useCollider=false)
	{
		Bounds b=new Bounds(g.transform.position,Vector3.zero);
		bool first=true;
		
		if (useCollider)
		{
			foreach (Collider c in g.GetComponentsInChildren<Collider>())
			{
				if (first) b=c.bounds; else b.Encapsulate(c.bounds);
				first=false;
			}
		}
		else
		{
			foreach (Renderer r in g.GetComponentsInChildren<Renderer>())
			{
				if (first) b=r.bounds; else b.Encapsulate(r.bounds);
				first=false;
			}
		}
		return b;
	}
	
	/// <summary>
	/// The same measured on a prefab, which is not in the scene; atPrefabPos keeps the box where
	/// the prefab stands (and so where a fresh copy stands), else it is taken as if at the origin.
	/// </summary>
	public static Bounds getWorldBoundsPrefab(GameObject pref, bool useCollider=false, bool atPrefabPos=false)
	{
		Bounds b=getWorldBounds(pref,useCollider);
		
		if (!atPrefabPos)
		{
			b.center-=pref.transform.position;
		}
		return b;
	}
	
	public static void setLocalOrigin(this Transform t)
	{
		t.localPosition=Vector3.zero;
		t.localRotation=Quaternion.identity;
	}
	
	/// <summary>
	/// Turns t toward facing dir at wsp degrees per second; true once within tol degrees.
	/// </summary>
	public static bool Turn3D(this Transform t, Vector3 dir, float wsp, float tol)
	{
		Quaternion q=Quaternion.LookRotation(dir);
		t.rotation=Quaternion.RotateTowards(t.rotation,q,wsp*Time.deltaTime);
		return Quaternion.Angle(t.rotation,q)<=tol;
	}
	
	public static Color SetAlpha(this Color c, float a)
	{
		c.a=a;
		return c;
	}
}
