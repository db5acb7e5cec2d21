using UnityEngine;

/// <summary>
/// Generator whose AddNewBout creates SmallHoverBout components; Start and Update only defer to
/// EnemyGen.
/// </summary>
public class SmallHoverGen : EnemyGen {
	
	
	public override System.Type boutType {
		get { return typeof(SmallHoverBout); }
	}

	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}

	
}
