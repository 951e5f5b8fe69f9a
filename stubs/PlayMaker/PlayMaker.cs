// Stand-in for PlayMaker's runtime (variables, events, FSMs and state actions). No graph of states
// runs here: the host sets the active state, and the events sent are recorded for it to read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class NamedVariable
	{
		public string Name;
	}

	public class FsmInt : NamedVariable
	{
		public int Value;
		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
	}

	public class FsmFloat : NamedVariable
	{
		public float Value;
		public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
	}

	public class FsmBool : NamedVariable
	{
		public bool Value;
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	public class FsmString : NamedVariable
	{
		public string Value;
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}

	public class FsmVector3 : NamedVariable
	{
		public Vector3 Value;
		public static implicit operator FsmVector3(Vector3 value) { return new FsmVector3 { Value = value }; }
	}

	public class FsmGameObject : NamedVariable
	{
		public GameObject Value;
		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
	}

	public class FsmEvent
	{
		public readonly string Name;

		public FsmEvent(string name)
		{
			Name = name;
		}
	}

	public class FsmOwnerDefault
	{
		public GameObject GameObject;
	}

	/// <summary>
	/// Each variable is made on first use, under its name.
	/// </summary>
	public class FsmVariables
	{
		Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

		T Get<T>(string name) where T : NamedVariable, new()
		{
			NamedVariable variable;
			if (!variables.TryGetValue(name, out variable))
				variables[name] = variable = new T { Name = name };
			return (T)variable;
		}

		public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
		public FsmInt FindFsmInt(string name) { return Get<FsmInt>(name); }
		public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
		public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
		public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }
	}

	public class Fsm
	{
		public readonly FsmVariables Variables = new FsmVariables();

		/// <summary>
		/// The events sent to this FSM, in order, for the host to read.
		/// </summary>
		public readonly List<string> Events = new List<string>();

		/// <summary>
		/// Set by the host, as the state graph would.
		/// </summary>
		public string ActiveStateName;

		public void Event(string eventName) { Events.Add(eventName); }
		public void Event(FsmEvent fsmEvent) { Events.Add(fsmEvent.Name); }

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			return (ownerDefault != null) ? ownerDefault.GameObject : null;
		}
	}

	public abstract class FsmStateAction
	{
		/// <summary>
		/// Set by the host when the action's state is entered; the host calls OnExit when it is left.
		/// </summary>
		public Fsm Fsm;

		public bool Finished;

		public virtual void Reset() {}
		public virtual void OnEnter() {}
		public virtual void OnExit() {}

		public void Finish() { Finished = true; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActionCategory : Attribute
	{
		public ActionCategory(string category) {}
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) {}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RequiredFieldAttribute : Attribute
	{
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	[NonSerialized] HutongGames.PlayMaker.Fsm mFsm;

	public HutongGames.PlayMaker.Fsm Fsm { get { return mFsm ?? (mFsm = new HutongGames.PlayMaker.Fsm()); } }
	public HutongGames.PlayMaker.FsmVariables FsmVariables { get { return Fsm.Variables; } }
	public string ActiveStateName { get { return Fsm.ActiveStateName; } }

	public void SendEvent(string eventName) { Fsm.Event(eventName); }
}

public class PlayMakerGlobals
{
	public static readonly PlayMakerGlobals Instance = new PlayMakerGlobals();

	public readonly HutongGames.PlayMaker.FsmVariables Variables = new HutongGames.PlayMaker.FsmVariables();
}
