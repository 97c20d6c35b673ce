// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): Unity's null rules, Instantiate with children and components,
// deferred Destroy, activation and the MonoBehaviour messages, for running the game scripts
// without Unity. The frame loop that drives them is PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int s_nextId = 1;
		internal bool _destroyed;
		internal bool _persistent;
		int _id = s_nextId++;
		string _name = "";

		public virtual string name { get => _name; set => _name = value ?? ""; }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() => _id;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o._destroyed;
		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
		public override int GetHashCode() => _id;
		public override string ToString() => name + " (" + GetType().Name + ")";

		/// <summary>Assets (materials, meshes, clips) copy themselves; scene objects go through the tree clone.</summary>
		internal virtual Object CloneAsset() {
			// The copy keeps the original's name unchanged here; Unity's Instantiate names every
			// copy after the original followed by (Clone).
			Object copy = (Object)MemberwiseClone();
			copy._id = s_nextId++;
			copy._persistent = false;
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent, false);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);
		public static Object Instantiate(Object original) => Clone(original, null, false, null, null);
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Clone(original, parent, worldPositionStays, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, position, rotation);

		static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) {
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.CloneAsset();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = SceneCloner.CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			SceneCloner.CopyFields(map);
			if (parent != null) copy.transform.SetParent(parent, false);
			if (parent != null && worldPositionStays && position == null) {
				copy.transform.position = source.transform.position;
				copy.transform.rotation = source.transform.rotation;
			}
			if (position != null) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			copy.Register();
			copy.WakeIfActive();
			return (Object)map[original];
		}

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) {
			if (!obj) return;
			if (obj is Transform) throw new InvalidOperationException("Destroying the transform component is not permitted.");
			PlayerLoop.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
		/// <summary>
		/// allowDestroyingAssets is ignored here, so an object that is neither a GameObject nor a
		/// component is marked destroyed whatever the flag says; Unity refuses to destroy an asset
		/// and logs an error unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) {
			if (!obj) return;
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) c.DestroyComponent();
			else obj._destroyed = true;
		}
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Here the root of the hierarchy is kept alive even when target sits under a parent;
			// Unity honours DontDestroyOnLoad only for root objects and warns for any other.
			if (go != null) go.transform.root.gameObject._persistent = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (GameObject root in SceneRegistry.roots.ToArray()) Collect(root, type, found);
			return found.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { T[] all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }

		static void Collect(GameObject go, Type type, List<Object> found) {
			if (!go || !go.activeInHierarchy) return;
			if (type.IsInstanceOfType(go)) found.Add(go);
			foreach (Component c in go._components) if (c && type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in go.transform._children.ToArray()) Collect(child.gameObject, type, found);
		}
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52 }

	/// <summary>The root objects of the loaded scenes, in creation order.</summary>
	internal static class SceneRegistry {
		public static readonly List<GameObject> roots = new List<GameObject>();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true;
		internal bool _registered;

		/// <summary>
		/// Any string is accepted as a tag here; in Unity, setting a tag that is not defined in the
		/// tag manager throws, and CompareTag with such a tag logs an error.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			_transform = rect ? new RectTransform() : new Transform();
			_transform.Attach(this);
			_components.Add(_transform);
			Register();
			foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}
		internal GameObject(bool unregistered) { }

		internal void Register() {
			if (_registered) return;
			_registered = true;
			if (_transform._parent == null) SceneRegistry.roots.Add(this);
			foreach (Transform child in _transform._children) child.gameObject.Register();
		}

		public GameObject gameObject => this;
		public Transform transform => _transform;
		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy => _activeSelf && !_destroyed && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value) {
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			bool now = activeInHierarchy;
			if (!was && now) Activate();
			else if (was && !now) Deactivate();
		}

		/// <summary>Awake (first time) and OnEnable for the whole subtree that is now active, as Unity does.</summary>
		internal void Activate() {
			if (PlayerLoop.s_loading || !activeInHierarchy) return;
			foreach (Component c in _components.ToArray()) if (c is MonoBehaviour mb && c) mb.WakeUp();
			foreach (Transform child in _transform._children.ToArray()) if (child.gameObject._activeSelf) child.gameObject.Activate();
		}
		internal void Deactivate() {
			foreach (Component c in _components.ToArray()) if (c is MonoBehaviour mb && c) mb.GoToSleep(true);
			foreach (Transform child in _transform._children.ToArray()) if (child.gameObject._activeSelf) child.gameObject.Deactivate();
		}
		internal void WakeIfActive() { if (activeInHierarchy) Activate(); }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			if (type == typeof(RectTransform) && !(_transform is RectTransform)) {
				RectTransform rt = new RectTransform();
				rt.CopyFrom(_transform);
				_components[_components.IndexOf(_transform)] = rt;
				_transform = rt;
				rt.Attach(this);
				foreach (Transform child in rt._children) child._parent = rt;
				return rt;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			_components.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1 }) if (t != null && GetComponent(t) == null) AddComponent(t);
			if (c is MonoBehaviour mb && activeInHierarchy && !PlayerLoop.s_loading) mb.WakeUp();
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) {
			foreach (Component c in _components) if (c && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() {
			var list = new List<T>();
			foreach (Component c in _components) if (c && c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) { T[] all = GetComponentsInChildren<T>(includeInactive); return all.Length > 0 ? all[0] : default; }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var list = new List<T>();
			CollectChildren(this, includeInactive, list);
			return list.ToArray();
		}
		static void CollectChildren<T>(GameObject go, bool includeInactive, List<T> list) {
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go._transform._children) CollectChildren(child.gameObject, includeInactive, list);
		}
		public T GetComponentInParent<T>() {
			for (Transform t = _transform; t != null; t = t._parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value) {
			// A method name that no component on this object has is skipped silently here; Unity's
			// SendMessage logs an error by default when it finds no receiver.
			foreach (Component c in _components.ToArray()) if (c is MonoBehaviour mb) Messages.Call(mb, methodName, value == null ? null : new[] { value });
		}

		public static GameObject Find(string name) {
			foreach (GameObject root in SceneRegistry.roots.ToArray()) {
				GameObject found = FindActive(root, name);
				if (found != null) return found;
			}
			return null;
		}
		static GameObject FindActive(GameObject go, string name) {
			if (!go.activeInHierarchy) return null;
			if (go.name == name) return go;
			foreach (Transform child in go._transform._children) {
				GameObject found = FindActive(child.gameObject, name);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>OnDisable and OnDestroy for the subtree, then it is gone.</summary>
		internal void DestroyTree() {
			if (_destroyed) return;
			if (activeInHierarchy) Deactivate();
			DestroyRecursive();
			if (_transform._parent != null) _transform._parent._children.Remove(_transform);
			_transform._parent = null;
			SceneRegistry.roots.Remove(this);
		}
		void DestroyRecursive() {
			foreach (Transform child in _transform._children.ToArray()) child.gameObject.DestroyRecursive();
			foreach (Component c in _components.ToArray()) {
				if (c is MonoBehaviour mb && mb._awoken) Messages.Call(mb, "OnDestroy");
				c._destroyed = true;
				PlayerLoop.Forget(c);
			}
			_destroyed = true;
			SceneRegistry.roots.Remove(this);
		}
	}

	public class Component : Object {
		internal GameObject _gameObject;

		internal virtual void Attach(GameObject go) { _gameObject = go; }

		public GameObject gameObject => _gameObject;
		public Transform transform => _gameObject._transform;
		public override string name { get => _gameObject != null ? _gameObject.name : base.name; set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
		public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
		public bool CompareTag(string t) => _gameObject.tag == t;
		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => _gameObject.GetComponent(type);
		public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => _gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => _gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
		public void SendMessage(string methodName) => _gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => _gameObject.SendMessage(methodName, value);

		internal void DestroyComponent() {
			if (_destroyed) return;
			if (this is MonoBehaviour mb) {
				mb.GoToSleep(true);
				if (mb._awoken) Messages.Call(mb, "OnDestroy");
			}
			_destroyed = true;
			_gameObject?._components.Remove(this);
			PlayerLoop.Forget(this);
		}
	}

	public class Behaviour : Component {
		[SerializeField] internal bool m_Enabled = true;
		public bool enabled {
			get => m_Enabled;
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && mb._awoken && gameObject.activeInHierarchy) {
					if (value) mb.CallEnable();
					else mb.CallDisable();
				}
			}
		}
		public bool isActiveAndEnabled => enabled && _gameObject != null && _gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool _awoken, _started, _enabledCalled;
		internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal readonly List<PlayerLoop.Invocation> _invokes = new List<PlayerLoop.Invocation>();

		internal void WakeUp() {
			if (!_awoken) {
				_awoken = true;
				PlayerLoop.Track(this);
				Messages.Call(this, "Awake");
			}
			if (enabled && !_destroyed && gameObject.activeInHierarchy) CallEnable();
		}
		internal void CallEnable() {
			if (_enabledCalled) return;
			_enabledCalled = true;
			Messages.Call(this, "OnEnable");
		}
		internal void CallDisable() {
			if (!_enabledCalled) return;
			_enabledCalled = false;
			Messages.Call(this, "OnDisable");
		}
		/// <summary>Deactivating the object stops its coroutines, as in Unity; disabling the component does not.</summary>
		internal void GoToSleep(bool stopCoroutines) {
			CallDisable();
			if (stopCoroutines) StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			_coroutines.Add(co);
			co.Step(false);
			return co;
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Messages.Call(this, methodName));
		public void StopCoroutine(Coroutine co) { if (co != null) co.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine co in _coroutines.ToArray()) if (co.root == routine) co.Stop(); }
		public void StopCoroutine(string methodName) { foreach (Coroutine co in _coroutines.ToArray()) if (co.methodName == methodName) co.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine co in _coroutines.ToArray()) co.Stop(); }

		public void Invoke(string methodName, float time) => _invokes.Add(new PlayerLoop.Invocation { method = methodName, at = Time.time + time, repeat = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => _invokes.Add(new PlayerLoop.Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
		public void CancelInvoke() => _invokes.Clear();
		public void CancelInvoke(string methodName) => _invokes.RemoveAll(i => i.method == methodName);
		public bool IsInvoking(string methodName) => _invokes.Exists(i => i.method == methodName);
		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>Finds Unity's message methods by name whatever their access modifier, most derived first; an exception is logged and the frame goes on, as in Unity.</summary>
	internal static class Messages {
		static readonly Dictionary<(Type, string, int), MethodInfo> s_cache = new Dictionary<(Type, string, int), MethodInfo>();

		public static MethodInfo Find(Type type, string name, int argCount) {
			var key = (type, name, argCount);
			if (s_cache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == argCount && !m.IsAbstract) { found = m; break; }
				}
				if (found != null) break;
			}
			s_cache[key] = found;
			return found;
		}

		public static object Call(MonoBehaviour target, string name, object[] args = null) {
			MethodInfo m = Find(target.GetType(), name, args?.Length ?? 0);
			if (m == null) return null;
			try {
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e) {
				PlayerLoop.Report(e.InnerException);
				return null;
			}
		}
	}

	/// <summary>Copies a GameObject tree: new objects and components, serialized fields copied, references into the tree pointed at the copy.</summary>
	internal static class SceneCloner {
		public static GameObject CloneTree(GameObject source, Dictionary<object, object> map) {
			GameObject copy = new GameObject(true);
			copy.name = source.name;
			copy._activeSelf = source._activeSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			foreach (Component c in source._components) {
				if (!c) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.Attach(copy);
				copy._components.Add(cc);
				if (c is Transform) copy._transform = (Transform)cc;
				map[c] = cc;
			}
			foreach (Transform child in source._transform._children) {
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy._transform._parent = copy._transform;
				copy._transform._children.Add(childCopy._transform);
			}
			return copy;
		}

		public static void CopyFields(Dictionary<object, object> map) {
			foreach (var pair in new List<KeyValuePair<object, object>>(map)) {
				if (pair.Key is Component) CopyObjectFields(pair.Key, pair.Value, map, typeof(Component));
			}
		}

		static void CopyObjectFields(object from, object to, Dictionary<object, object> map, Type stopAt) {
			for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!IsSerialized(f)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
				}
			}
		}

		static bool IsSerialized(FieldInfo f) {
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type type) {
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(type)) return true;
			if (type.IsArray) return IsSerializableType(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(type.GetGenericArguments()[0]);
			return type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type);
		}

		static object CopyValue(object value, Type type, Dictionary<object, object> map) {
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type vt = value.GetType();
			if (vt.IsValueType || value is string) return value;
			if (value is Array array) {
				Array copy = Array.CreateInstance(vt.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), vt.GetElementType(), map), i);
				return copy;
			}
			if (value is IList list && vt.IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(vt);
				foreach (object item in list) copy.Add(CopyValue(item, vt.GetGenericArguments()[0], map));
				return copy;
			}
			if (vt.IsSerializable && !(value is Delegate)) {
				object copy = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(vt, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				CopyObjectFields(value, copy, map, null);
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
