using UnityEngine;

/// <summary>
/// Generator whose AddNewBout creates FishPOBout components; otherwise plain EnemyGen.
/// </summary>
public class FishPOGen : EnemyGen {
	

	public override System.Type boutType {
		get { return typeof(FishPOBout); }
	}


	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}
}
