// Stand-in for the engine's legacy Animation: not the engine. Clips are names with a length; the
// playing clip's time grows by deltaTime x speed. There is no skeleton to pose.
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Once, Loop, ClampForever }

	public class AnimationState {
		public string name;
		public float length;
		public float time;
		public float speed = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour {
		const float fadeLength = 0.3f;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		string fadeTo, fadedTo;
		float fadeTime;

		public AnimationState this[string name] { get { return states[name]; } }

		// Host call: adds a clip of the given length in seconds.
		public void AddClip( string name, float length ) {
			states[name] = new AnimationState { name = name, length = length };
		}

		// A clip that is fading in plays too, as in the engine.
		public bool IsPlaying( string name ) {
			return Playing( name ) || fadeTo == name;
		}
		bool Playing( string name ) {
			return playing != null && playing.name == name;
		}

		// A clip that is already playing goes on without rewinding.
		public void Play( string name ) {
			Switch( states[name] );
			fadeTo = null;
			fadeTime = 0;
		}

		// The clip takes over once it has faded in for fadeLength seconds; a Play stops the fade.
		public void CrossFade( string name ) {
			fadeTo = name;
		}

		void Switch( AnimationState state ) {
			if ( playing == state )
				return;
			if ( playing != null )
				playing.time = 0;
			playing = state;
		}

		internal void Step( float deltaTime ) {
			if ( fadeTo != null && !Playing( fadeTo ) ) {
				fadeTime = fadeTo == fadedTo ? fadeTime + deltaTime : deltaTime;
				if ( fadeTime >= fadeLength )
					Switch( states[fadeTo] );
			}
			fadedTo = fadeTo;
			if ( playing == null )
				return;
			playing.time += deltaTime * playing.speed;
			if ( playing.time < playing.length )
				return;
			if ( playing.wrapMode == WrapMode.Once ) {
				playing.time = 0;
				playing = null;
			} else if ( playing.wrapMode == WrapMode.ClampForever ) {
				playing.time = playing.length;
			}
		}

		internal override Component Copy() {
			Animation copy = (Animation)base.Copy();
			copy.states = new Dictionary<string, AnimationState>();
			foreach ( AnimationState state in states.Values )
				copy.AddClip( state.name, state.length );
			return copy;
		}
	}
}
