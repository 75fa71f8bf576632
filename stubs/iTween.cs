// A small stand-in for the iTween plug-in (not the original code).
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One tween, added as a component to the object it works on: it ends by removing itself, and
/// destroying it stops the tween. Keys are read case-insensitively.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeOutQuad, easeOutExpo, easeInBack, easeOutBack, easeOutBounce }

	public enum LoopType { none, loop, pingPong }

	private enum Kind { Value, Move, Rotate, Scale, Shake }

	private Kind mKind;
	private Hashtable mArgs;
	private float mTime;
	private float mElapsed;
	private EaseType mEase;
	private LoopType mLoop;
	private bool mIsLocal;
	private bool mIsInt;
	private Vector3 mFrom;
	private Vector3 mTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

	/// <summary>Sets the given scale at once and tweens back to the scale the object had.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.Scale);
		tween.mTo = tween.mFrom;
		tween.mFrom = tween.TargetVector("scale", tween.mTo);
		target.transform.localScale = tween.mFrom;
	}

	/// <summary>Random offsets up to amount on each axis, shrinking to none at the end.</summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), Kind.Shake);
	}

	/// <summary>
	/// A new tween is added beside any already running on the target, so two of the same kind both
	/// apply each frame; iTween itself ends older conflicting tweens of the same type.
	/// </summary>
	private static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.mKind = kind;
		tween.mArgs = new Hashtable();
		foreach (DictionaryEntry entry in args)
			tween.mArgs[((string)entry.Key).ToLowerInvariant()] = entry.Value;
		tween.Setup();
		return tween;
	}

	private void Setup()
	{
		// Only time, easetype, looptype and islocal are read from the arguments; keys that iTween
		// honours, such as delay and speed, have no effect in this stub.
		mTime = mArgs.Contains("time") ? Convert.ToSingle(mArgs["time"]) : 1f;
		mEase = mArgs.Contains("easetype") ? ReadEnum<EaseType>(mArgs["easetype"]) : EaseType.easeOutExpo;
		mLoop = mArgs.Contains("looptype") ? ReadEnum<LoopType>(mArgs["looptype"]) : LoopType.none;
		mIsLocal = mArgs.Contains("islocal") && (bool)mArgs["islocal"];
		switch (mKind)
		{
			case Kind.Value:
				// Only number pairs are handled; iTween's ValueTo also tweens Vector2, Vector3,
				// Color and Rect values, which this stub does not support.
				mIsInt = mArgs["from"] is int && mArgs["to"] is int;
				mFrom = new Vector3(Convert.ToSingle(mArgs["from"]), 0f, 0f);
				mTo = new Vector3(Convert.ToSingle(mArgs["to"]), 0f, 0f);
				break;
			case Kind.Move:
				mFrom = mIsLocal ? transform.localPosition : transform.position;
				mTo = TargetVector("position", mFrom);
				break;
			case Kind.Rotate:
				mFrom = mIsLocal ? transform.localEulerAngles : transform.eulerAngles;
				mTo = TargetVector("rotation", mFrom);
				break;
			case Kind.Scale:
				mFrom = transform.localScale;
				mTo = TargetVector("scale", mFrom);
				break;
			case Kind.Shake:
				mFrom = mIsLocal ? transform.localPosition : transform.position;
				mTo = (Vector3)mArgs["amount"];
				break;
		}
	}

	private static T ReadEnum<T>(object value)
	{
		return value is string ? (T)Enum.Parse(typeof(T), (string)value, true) : (T)value;
	}

	/// <summary>The vector under key (a Vector3 or a Transform), else start; x, y and z replace single axes.</summary>
	private Vector3 TargetVector(string key, Vector3 start)
	{
		Vector3 v = start;
		if (mArgs.Contains(key))
		{
			Transform t = mArgs[key] as Transform;
			if (t == null)
				v = (Vector3)mArgs[key];
			else
				v = key == "position" ? t.position : key == "rotation" ? t.eulerAngles : t.localScale;
		}
		if (mArgs.Contains("x"))
			v.x = Convert.ToSingle(mArgs["x"]);
		if (mArgs.Contains("y"))
			v.y = Convert.ToSingle(mArgs["y"]);
		if (mArgs.Contains("z"))
			v.z = Convert.ToSingle(mArgs["z"]);
		return v;
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		float t = mTime > 0f ? mElapsed / mTime : 1f;
		if (mLoop == LoopType.loop)
		{
			Apply(t % 1f);
		}
		else if (mLoop == LoopType.pingPong)
		{
			t %= 2f;
			Apply(t <= 1f ? t : 2f - t);
		}
		// Summed frame times can fall a hair short of the end.
		else if (t < 1f - 1e-5f)
		{
			Apply(t);
		}
		else
		{
			Apply(1f);
			Destroy(this);
			if (mArgs.Contains("oncomplete"))
				Target("oncompletetarget").SendMessage((string)mArgs["oncomplete"]);
		}
	}

	private GameObject Target(string key)
	{
		return mArgs.Contains(key) ? (GameObject)mArgs[key] : gameObject;
	}

	private void Apply(float t)
	{
		float e = Ease(mEase, t);
		Vector3 v = mFrom + (mTo - mFrom) * e;
		switch (mKind)
		{
			case Kind.Value:
				if (mArgs.Contains("onupdate"))
				{
					if (mIsInt)
						Target("onupdatetarget").SendMessage((string)mArgs["onupdate"], (int)Math.Round(v.x));
					else
						Target("onupdatetarget").SendMessage((string)mArgs["onupdate"], v.x);
				}
				return;
			case Kind.Move:
				SetPosition(v);
				break;
			case Kind.Rotate:
				v = new Vector3(mFrom.x + DeltaAngle(mFrom.x, mTo.x) * e, mFrom.y + DeltaAngle(mFrom.y, mTo.y) * e, mFrom.z + DeltaAngle(mFrom.z, mTo.z) * e);
				if (mIsLocal)
					transform.localEulerAngles = v;
				else
					transform.eulerAngles = v;
				break;
			case Kind.Scale:
				transform.localScale = v;
				break;
			case Kind.Shake:
				float left = 1f - t;
				SetPosition(mFrom + new Vector3(UnityEngine.Random.Range(-mTo.x, mTo.x) * left, UnityEngine.Random.Range(-mTo.y, mTo.y) * left, UnityEngine.Random.Range(-mTo.z, mTo.z) * left));
				break;
		}
		if (mArgs.Contains("onupdate"))
			Target("onupdatetarget").SendMessage((string)mArgs["onupdate"]);
	}

	private void SetPosition(Vector3 p)
	{
		if (mIsLocal)
			transform.localPosition = p;
		else
			transform.position = p;
	}

	/// <summary>The shortest turn from one angle to another, in degrees.</summary>
	private static float DeltaAngle(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f)
			d -= 360f;
		else if (d < -180f)
			d += 360f;
		return d;
	}

	/// <summary>Eased progress for t from 0 to 1.</summary>
	private static float Ease(EaseType type, float t)
	{
		const float c1 = 1.70158f;
		const float c3 = c1 + 1f;
		const double halfPi = Math.PI / 2.0;
		switch (type)
		{
			case EaseType.easeInSine: return 1f - (float)Math.Cos(t * halfPi);
			case EaseType.easeOutSine: return (float)Math.Sin(t * halfPi);
			case EaseType.easeInOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
			case EaseType.easeInBack: return c3 * t * t * t - c1 * t * t;
			case EaseType.easeOutBack: return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
			case EaseType.easeOutBounce: return Bounce(t);
			default: return t;
		}
	}

	private static float Bounce(float t)
	{
		const float n = 7.5625f;
		const float d = 2.75f;
		if (t < 1f / d)
			return n * t * t;
		if (t < 2f / d)
		{
			t -= 1.5f / d;
			return n * t * t + 0.75f;
		}
		if (t < 2.5f / d)
		{
			t -= 2.25f / d;
			return n * t * t + 0.9375f;
		}
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
