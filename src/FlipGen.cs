/*
 * Generator whose AddNewBout creates FlipBout components; otherwise plain EnemyGen.
 */
using UnityEngine;

public class FlipGen : EnemyGen {
	
	public override System.Type boutType {
		get { return typeof(FlipBout); }
	}
	
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}
}
