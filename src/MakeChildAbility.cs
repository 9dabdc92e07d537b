using UnityEngine;

public class MakeChildAbility : MonoBehaviour
{
	// Children made in this run.
	public int childrenMade;

	public void Restart()
	{
		childrenMade = 0;
	}
}
