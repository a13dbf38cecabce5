// Stands in for the Unity player loop: the host runs frames, registers scenes and prefabs; messages go by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
		}

		internal static int buildingAsset;
		static int deferWake;
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingWake = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
		static int pendingScene = -1;
		static AsyncOperation pendingSceneOperation;
		internal static int loadedScene = -1;
		internal static bool inFixedUpdate;

		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested { get; private set; }
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public static float FixedStep = 0.02f;

		/// <summary>Forgets every object, time, input and pending work, as a new start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject g in sceneObjects)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			sceneObjects.Clear();
			behaviours.Clear();
			pendingWake.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			timedDestroys.Clear();
			Log.Clear();
			Resources.registered.Clear();
			PlayerPrefs.Forget();
			pendingScene = -1;
			loadedScene = -1;
			QuitRequested = false;
			Platform = RuntimePlatform.LinuxPlayer;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Physics2D.Reset();
			Random.Reset(0);
			Screen.Reset();
			AudioListener.Reset();
		}

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		/// <summary>Builds a prefab: objects made inside are assets, asleep and out of the scene, until instantiated.</summary>
		public static GameObject BuildPrefab(Func<GameObject> build)
		{
			buildingAsset++;
			try { return build(); }
			finally { buildingAsset--; }
		}

		/// <summary>Builds scene objects; their Awake and OnEnable run once the whole build is done, as on a scene load.</summary>
		public static void Build(Action build)
		{
			deferWake++;
			try { build(); }
			finally { deferWake--; }
			FlushWake();
		}

		/// <summary>
		/// This loads at once, destroying the current scene's root objects and building the new one
		/// before it returns; Unity's SceneManager.LoadScene finishes the load in the next frame
		/// instead.
		/// </summary>
		public static void LoadScene(int index)
		{
			pendingScene = index;
			FinishSceneLoad();
		}

		internal static AsyncOperation RequestScene(int index)
		{
			pendingScene = index;
			pendingSceneOperation = new AsyncOperation();
			return pendingSceneOperation;
		}

		static void FinishSceneLoad()
		{
			int index = pendingScene;
			AsyncOperation op = pendingSceneOperation;
			pendingScene = -1;
			pendingSceneOperation = null;
			foreach (GameObject g in sceneObjects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToArray())
				DestroyNow(g);
			loadedScene = index;
			// An unregistered index throws an ArgumentException here, after the old scene's
			// objects are already destroyed; Unity's SceneManager logs an error and loads nothing.
			if (!scenes.TryGetValue(index, out var scene))
				throw new ArgumentException("No scene registered under build index " + index);
			Build(scene.Value);
			if (op != null)
				op.done = true;
		}

		public static void RunSeconds(float seconds, float dt = 1f / 60f)
		{
			for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += dt)
				RunFrame(dt);
		}

		public static void RunFrame(float dt = 1f / 60f)
		{
			Time.Advance(dt);
			Input.NextFrame();
			RunStarts();
			Time.fixedAccumulator += Time.deltaTime;
			while (Time.fixedAccumulator >= FixedStep - 1e-6f)
			{
				Time.fixedAccumulator -= FixedStep;
				inFixedUpdate = true;
				Broadcast("FixedUpdate");
				inFixedUpdate = false;
				Physics2D.Simulate(FixedStep);
				ResumeCoroutines(c => c.waitFor is WaitForFixedUpdate);
			}
			// objects made in the physics step start before their first Update, in this frame, as in Unity
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			ResumeCoroutines(c => c.waitFor == null || c.waitFor is WaitForSeconds || c.waitFor is WaitForSecondsRealtime
				|| c.waitFor is Coroutine || c.waitFor is AsyncOperation);
			Broadcast("LateUpdate");
			AudioSource.UpdateAll(Time.unscaledDeltaTime);
			GUI.BeginFrame();
			Broadcast("OnGUI");
			ResumeCoroutines(c => c.waitFor is WaitForEndOfFrame);
			foreach (var d in timedDestroys.Where(d => d.Key <= Time.time).ToArray())
			{
				timedDestroys.Remove(d);
				Object.Destroy(d.Value);
			}
			while (pendingDestroys.Count > 0)
			{
				Object[] list = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
			coroutines.RemoveAll(c => c.done);
			if (pendingScene >= 0)
				FinishSceneLoad();
		}

		public static void Quit()
		{
			if (QuitRequested)
				return;
			Broadcast("OnApplicationQuit", true);
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		/// <summary>Calls a method by name on every script of the object, as an animation event does.</summary>
		public static void AnimationEvent(GameObject target, string methodName, object parameter = null)
		{
			// A method name with no receiver passes silently here, while Unity logs a "has no
			// receiver" error for an animation event.
			Send(target, methodName, parameter, parameter != null, SendMessageOptions.DontRequireReceiver);
		}

		internal static IEnumerable<T> SceneComponents<T>()
		{
			foreach (GameObject g in sceneObjects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is T t && !c.destroyed)
							yield return t;
		}

		// ---- messages ----

		static MethodInfo Find(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			if (methodCache.TryGetValue(key, out MethodInfo cached))
				return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			methodCache[key] = found;
			return found;
		}

		internal static bool Has(MonoBehaviour mb, string name) { return Find(mb.GetType(), name, false) != null; }

		/// <summary>Calls a method by name on one script; a coroutine method is started. Returns the Coroutine, the result, or null.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(mb.GetType(), name, hasArg);
			if (m == null)
				return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator e)
					return StartCoroutine(mb, e);
				return result;
			}
			catch (TargetInvocationException ex)
			{
				LogException(ex.InnerException ?? ex, mb.GetType().Name + "." + name);
				return null;
			}
		}

		internal static void LogException(Exception ex, string where)
		{
			Log.Add("Exception in " + where + ": " + ex.GetType().Name + ": " + ex.Message + " " + (ex.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
		}

		internal static bool Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool found = false;
			if (go != null && !go.isAsset && go.activeInHierarchy)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					if (!mb.destroyed && Find(mb.GetType(), name, hasArg) != null)
					{
						found = true;
						Call(mb, name, arg, hasArg);
					}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return found;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabledFlag && mb.gameObject.activeInHierarchy; }

		static void Broadcast(string message, bool all = false)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if ((all || Runs(mb) && mb.started) && Has(mb, message))
					Call(mb, message, null, false);
		}

		// ---- life cycle ----

		internal static void Added(MonoBehaviour mb)
		{
			behaviours.Add(mb);
			pendingWake.Add(mb);
			if (deferWake == 0)
				FlushWake();
		}

		static void FlushWake()
		{
			while (pendingWake.Count > 0)
			{
				MonoBehaviour mb = pendingWake[0];
				pendingWake.RemoveAt(0);
				Wake(mb);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.awoken || !mb.gameObject.activeInHierarchy)
				return;
			mb.awoken = true;
			Call(mb, "Awake", null, false);
			if (mb.enabledFlag && !mb.destroyed)
				Call(mb, "OnEnable", null, false);
		}

		// objects made by a Start get their Start in the same frame, before any Update
		static void RunStarts()
		{
			bool started = true;
			while (started)
			{
				started = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.started && Runs(mb))
					{
						mb.started = started = true;
						Call(mb, "Start", null, false);
					}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || !mb.gameObject.activeInHierarchy)
				return;
			Call(mb, mb.enabledFlag ? "OnEnable" : "OnDisable", null, false);
		}

		internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
		{
			return root.Descendants(true).Select(g => new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy)).ToList();
		}

		internal static void ActivationChanged(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var entry in before)
			{
				GameObject g = entry.Key;
				bool now = g.activeInHierarchy;
				if (now == entry.Value || g.isAsset || g.destroyed)
					continue;
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
				{
					if (now)
					{
						if (!mb.awoken)
							Wake(mb);
						else if (mb.enabledFlag)
							Call(mb, "OnEnable", null, false);
					}
					else
					{
						if (mb.awoken && mb.enabledFlag)
							Call(mb, "OnDisable", null, false);
						coroutines.ForEach(c => { if (c.owner == mb) c.done = true; });
					}
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c, false);
				go.transform.parentTransform?.children.Remove(go.transform);
				go.destroyed = true;
				sceneObjects.Remove(go);
			}
			else if (obj is Component comp)
			{
				if (comp is Transform)
					DestroyNow(comp.gameObject);
				else
					DestroyComponent(comp, true);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool detach)
		{
			if (c is MonoBehaviour mb && !mb.isAsset)
			{
				if (mb.awoken && mb.enabledFlag && mb.gameObject.activeInHierarchy)
					Call(mb, "OnDisable", null, false);
				if (mb.awoken)
					Call(mb, "OnDestroy", null, false);
				behaviours.Remove(mb);
				coroutines.ForEach(co => { if (co.owner == mb) co.done = true; });
				invokes.RemoveAll(i => i.owner == mb);
			}
			c.destroyed = true;
			if (detach)
				c.gameObject.components.Remove(c);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				return null;
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.done)
				return;
			// This ends the coroutine silently, even when StartCoroutine is called on an inactive
			// object; Unity logs an error in that case and does not start it.
			if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return;
			}
			c.steppedFrame = Time.frameCount;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception ex)
			{
				LogException(ex, c.owner.GetType().Name + " coroutine");
				more = false;
			}
			if (!more)
			{
				c.done = true;
				// as in Unity, a coroutine waiting on this one goes on in the same frame
				foreach (Coroutine waiting in coroutines.ToArray())
					if (waiting.waitFor == c && !waiting.done)
						Step(waiting);
				return;
			}
			object y = c.routine.Current;
			if (y is IEnumerator nested)
				y = StartCoroutine(c.owner, nested);
			c.waitFor = y;
			if (y is WaitForSeconds w)
				c.resumeTime = Time.time + w.seconds;
			else if (y is WaitForSecondsRealtime r)
				c.resumeTime = Time.realtimeSinceStartup + r.seconds;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waitFor)
			{
				case WaitForSeconds _: return Time.time >= c.resumeTime - 1e-5f;
				case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= c.resumeTime - 1e-5f;
				case Coroutine inner: return inner.done;
				case AsyncOperation op: return op.isDone;
				default: return c.steppedFrame < Time.frameCount || c.waitFor is WaitForEndOfFrame;
			}
		}

		static void ResumeCoroutines(Func<Coroutine, bool> phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && phase(c) && Ready(c))
					Step(c);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(i => i.time).ToArray())
			{
				if (i.time > Time.time + 1e-5f || !invokes.Contains(i))
					continue;
				if (i.owner == null)
				{
					invokes.Remove(i);
					continue;
				}
				if (i.repeat >= 0f)
					i.time += Mathf.Max(i.repeat, 1e-3f);
				else
					invokes.Remove(i);
				if (i.owner.gameObject.activeInHierarchy)
					Call(i.owner, i.method, null, false);
			}
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				return CloneAsset(original);
			var map = new Dictionary<Object, Object>();
			deferWake++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, map);
				copy.name = source.name + "(Clone)";
				if (parent != null)
					copy.transform.SetParent(parent, false);
				if (position.HasValue)
					copy.transform.position = position.Value;
				if (rotation.HasValue)
					copy.transform.rotation = rotation.Value;
				foreach (var pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map);
			}
			finally { deferWake--; }
			FlushWake();
			return map[original];
		}

		static Object CloneAsset(Object original)
		{
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, copy, new Dictionary<Object, Object>());
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeFlag = source.activeFlag;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				if (cc is Behaviour b)
					b.enabledFlag = ((Behaviour)c).enabledFlag;
				map[c] = cc;
				if (cc is MonoBehaviour mb && !copy.isAsset)
					Added(mb);
			}
			foreach (Transform child in source.transform.children)
				if (!child.destroyed)
					CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == engineAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized)
						continue;
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField)))
						continue;
					if (Copy(f.GetValue(from), f.FieldType, map, out object value))
						f.SetValue(to, value);
				}
			}
		}

		static bool Copy(object value, Type type, Dictionary<Object, Object> map, out object result)
		{
			result = value;
			if (value == null || value is string || type.IsPrimitive || type.IsEnum)
				return true;
			if (value is Object o)
			{
				result = map.TryGetValue(o, out Object m) ? m : o;
				return true;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					if (Copy(array.GetValue(i), array.GetType().GetElementType(), map, out object e))
						copy.SetValue(e, i);
				result = copy;
				return true;
			}
			Type vt = value.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(vt);
				Type et = vt.GetGenericArguments()[0];
				foreach (object item in (IList)value)
					copy.Add(Copy(item, et, map, out object e) ? e : null);
				result = copy;
				return true;
			}
			if (vt.IsValueType)
				return true;
			if (vt.IsSerializable && vt.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(vt) && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(vt);
				CopyFields(value, copy, map);
				result = copy;
				return true;
			}
			return false;
		}
	}
}
