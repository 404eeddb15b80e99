// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RequireComponent): not the engine. Scene objects live in Engine.objects; a prefab is
// kept out of it and only cloned.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		internal virtual bool dead { get { return destroyed; } }

		public static Object Instantiate( Object original ) {
			GameObject gameObject = original as GameObject;
			if ( !ReferenceEquals( gameObject, null ) )
				return gameObject.Clone();
			// Here a component is copied alone and still points at its old object; the engine
			// instead clones the whole object the component sits on.
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation ) {
			Transform transform = ( (GameObject)Instantiate( original ) ).transform;
			transform.position = position;
			transform.rotation = rotation;
			return transform.gameObject;
		}
		// A destroyed object's woken behaviours get OnDestroy first, as in the engine.
		public static void Destroy( Object obj ) {
			// Destruction here is immediate: the object leaves Engine.objects and tests false at
			// once, and a destroyed component stays in its object's list, so GetComponent still
			// finds it; the engine delays destruction to the end of the frame and removes the
			// component.
			GameObject gameObject = obj as GameObject;
			if ( !ReferenceEquals( gameObject, null ) )
				foreach ( MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>() )
					if ( b.awoken )
						Engine.Send( b, "OnDestroy" );
			obj.destroyed = true;
			Engine.objects.Remove( gameObject );
		}
		public static void DontDestroyOnLoad( Object target ) {
			( (GameObject)target ).kept = true;
		}

		// A destroyed object is false and compares equal to null, as in the engine.
		public static implicit operator bool( Object o ) {
			return !ReferenceEquals( o, null ) && !o.dead;
		}
		public static bool operator ==( Object a, Object b ) {
			return !a || !b ? !a && !b : ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) {
			return !( a == b );
		}
		public override bool Equals( object other ) {
			return ReferenceEquals( this, other );
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject( string name ) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add( this );
		}

		// Host call: keeps the object out of the scene as a prefab, to be cloned by Instantiate.
		public GameObject Prefab() {
			Engine.objects.Remove( this );
			return this;
		}

		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent( typeof( T ) );
		}
		Component AddComponent( Type type ) {
			foreach ( RequireComponent required in type.GetCustomAttributes( typeof( RequireComponent ), true ) )
				if ( GetComponent( required.type ) == null )
					AddComponent( required.type );
			// No Awake is sent here; a later Engine.Frame sends it, whereas the engine wakes a
			// component on an active object during AddComponent.
			Component component = (Component)Activator.CreateInstance( type );
			component.gameObject = this;
			// Public GUIStyle fields left empty get a style, as the engine's serializer does.
			foreach ( FieldInfo field in type.GetFields() )
				if ( field.FieldType == typeof( GUIStyle ) && field.GetValue( component ) == null )
					field.SetValue( component, new GUIStyle() );
			components.Add( component );
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent( typeof( T ) );
		}
		Component GetComponent( Type type ) {
			return components.Find( type.IsInstanceOfType );
		}

		public static GameObject FindGameObjectWithTag( string tag ) {
			GameObject[] found = FindGameObjectsWithTag( tag );
			return found.Length > 0 ? found[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag( string tag ) {
			return Engine.objects.FindAll( o => o.active && o.tag == tag ).ToArray();
		}

		// Copies every component; a field that points at this object or one of its components is
		// pointed at the copy's.
		internal GameObject Clone() {
			GameObject copy = new GameObject( name + "(Clone)" ) { tag = tag, active = active };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> { { this, copy }, { transform, copy.transform } };
			foreach ( Component component in components ) {
				if ( component == transform )
					continue;
				Component clone = component.Copy();
				clone.gameObject = copy;
				copy.components.Add( clone );
				map[component] = clone;
			}
			foreach ( Component clone in copy.components )
				for ( Type type = clone.GetType(); type != typeof( Object ); type = type.BaseType )
					foreach ( FieldInfo field in type.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
						Object value = field.GetValue( clone ) as Object;
						if ( !ReferenceEquals( value, null ) && map.ContainsKey( value ) )
							field.SetValue( clone, map[value] );
					}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		internal override bool dead { get { return destroyed || gameObject.destroyed; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		internal virtual Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<IEnumerator> coroutines;

		// Runs the method to its first yield now, then a step a frame.
		public void StartCoroutine( string methodName ) {
			IEnumerator routine = (IEnumerator)GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ).Invoke( this, null );
			// Each later step runs one frame after the last, whatever was yielded, unlike the
			// engine, where a yielded WaitForSeconds waits that many seconds.
			if ( routine.MoveNext() )
				( coroutines ?? ( coroutines = new List<IEnumerator>() ) ).Add( routine );
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Translate( Vector3 translation ) {
			position += rotation * translation;
		}
		public void Rotate( Vector3 eulerAngles ) {
			rotation = rotation * Quaternion.Euler( eulerAngles );
		}
		public void LookAt( Transform target ) {
			LookAt( target.position );
		}
		public void LookAt( Vector3 worldPosition ) {
			if ( ( worldPosition - position ).magnitude > 1e-6f )
				rotation = Quaternion.LookRotation( worldPosition - position, Vector3.up );
		}
		public Vector3 TransformDirection( Vector3 direction ) {
			return rotation * direction;
		}
		public Vector3 TransformPoint( Vector3 point ) {
			return position + rotation * point;
		}
		public Vector3 InverseTransformPoint( Vector3 point ) {
			return Quaternion.Inverse( rotation ) * ( point - position );
		}
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent( Type type ) {
			this.type = type;
		}
	}
}
