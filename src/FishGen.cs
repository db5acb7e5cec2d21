/*
 * Generator whose AddNewBout creates FishBout components; otherwise plain EnemyGen.
 */
using UnityEngine;

public class FishGen : EnemyGen {
	

	
	public override System.Type boutType {
		get { return typeof(FishBout); }
	}


	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}
}
