// Stand-in for iTween: a move ends at once, at its end point, then sends its oncomplete message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType
	{
		none,
	}

	public enum EaseType
	{
		linear,
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.transform.position = (Vector3)args["position"];
		Complete(target, args);
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Vector3[] path = (Vector3[])args["path"];
		target.transform.position = path[path.Length - 1];
		Complete(target, args);
	}

	static void Complete(GameObject target, Hashtable args)
	{
		if (!args.ContainsKey("oncomplete")) return;
		GameObject receiver = (args["oncompletetarget"] as GameObject) ?? target;
		receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
	}
}
