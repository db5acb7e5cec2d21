/*
 * Generator whose AddNewBout creates ContainerBout components; Start and Update only defer to
 * EnemyGen.
 */
using UnityEngine;

public class ContainerGen : EnemyGen {

	public override System.Type boutType {
		get { return typeof(ContainerBout); }
	}
	
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		base.Update();
	}
}
