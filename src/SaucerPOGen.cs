using UnityEngine;

/// <summary>
/// Generator whose AddNewBout creates SaucerPOBout components; Start and Update only defer to
/// EnemyGen.
/// </summary>
public class SaucerPOGen : EnemyGen {
	
	
	public override System.Type boutType {
		get { return typeof(SaucerPOBout); }
	}
	
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}
}
