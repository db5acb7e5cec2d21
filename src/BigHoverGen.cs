/*
 * Generator whose AddNewBout creates BigHoverBout components; Start and Update only defer to
 * EnemyGen.
 */
using UnityEngine;

public class BigHoverGen : EnemyGen {
	
	
	public override System.Type boutType {
		get { return typeof(BigHoverBout); }
	}
	
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}

}
