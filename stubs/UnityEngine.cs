// A stand-in for the Unity engine (UnityEngine), not the engine: only the members that the game's
// scripts and the example start call, so that they build and run in a console.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		private readonly List<Component> components = new List<Component>();

		public GameObject( string name )
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy => activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy );

		public void SetActive( bool value )
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add( component );
			return component;
		}

		public T GetComponent<T>()
		{
			foreach ( Component component in components )
				if ( component is T found )
					return found;

			return default;
		}

		// The engine calls a behaviour's messages (Update and the like) by name, private ones included.
		public void SendMessage( string methodName )
		{
			foreach ( Component component in components )
				component.GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null )?.Invoke( component, null );
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent { get; private set; }
		private readonly List<Transform> children = new List<Transform>();

		public void SetParent( Transform newParent )
		{
			parent = newParent;
			newParent.children.Add( this );
		}

		// A direct child by name, or null where there is none.
		public Transform Find( string childName )
		{
			foreach ( Transform child in children )
				if ( child.gameObject.name == childName )
					return child;

			return null;
		}
	}

	public record struct Vector3( float x, float y, float z );

	public record struct Color( float r, float g, float b, float a )
	{
		public static Color white => new Color( 1, 1, 1, 1 );
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Component
	{
		// The clip played last, so the host can tell what was heard.
		public static AudioClip lastPlayed;

		public static void PlayClipAtPoint( AudioClip clip, Vector3 position )
		{
			lastPlayed = clip;
		}
	}

	public class Camera : Component
	{
		public static Camera main;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown( KeyCode key ) => keysDown.Contains( key );

		// Holds key down for one frame: GetKeyDown answers true while frame runs and false after it.
		public static void HoldForFrame( KeyCode key, Action frame )
		{
			keysDown.Add( key );

			try
			{
				frame();
			}
			finally
			{
				keysDown.Remove( key );
			}
		}
	}

	public static class Application
	{
		public static bool quitRequested;

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	[AttributeUsage( AttributeTargets.Field )]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute( string header )
		{
		}
	}
}
