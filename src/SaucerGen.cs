using UnityEngine;

/// <summary>
/// Generator whose AddNewBout creates SaucerBout components; Start and Update only defer to
/// EnemyGen.
/// </summary>
public class SaucerGen : EnemyGen {
	
	
	
	public override System.Type boutType {
		get { return typeof(SaucerBout); }
	}
	
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}
}
