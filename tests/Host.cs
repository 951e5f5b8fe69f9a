using Xunit;

// The stand-ins hold static state (time, input, prefs, FSM globals), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
	/// <summary>
	/// Adds the component to a new object with a PlayMakerFSM in state "Listener" and sends Start,
	/// as the scene would.
	/// </summary>
	public static T Start<T>() where T : UnityEngine.Component, new()
	{
		UnityEngine.GameObject go = new UnityEngine.GameObject(typeof(T).Name);
		go.AddComponent<PlayMakerFSM>().Fsm.ActiveStateName = "Listener";
		T component = go.AddComponent<T>();
		go.SendMessage("Start", UnityEngine.SendMessageOptions.DontRequireReceiver);
		return component;
	}

	public static HutongGames.PlayMaker.Fsm Fsm(UnityEngine.Component component)
	{
		return component.GetComponent<PlayMakerFSM>().Fsm;
	}

	/// <summary>
	/// What the engine's console (Debug.Log) printed while the action ran.
	/// </summary>
	public static string Printed(System.Action action)
	{
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		try { action(); }
		finally { System.Console.SetOut(console); }
		return output.ToString();
	}
}
