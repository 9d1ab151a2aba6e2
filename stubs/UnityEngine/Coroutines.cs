// Stand-in for the Unity engine: what a coroutine can wait for (a frame, seconds of scaled time, the end of
// the frame, an AsyncOperation, another Coroutine) and the Coroutine handle itself. The engine loop
// (EngineLoop) resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Waiting;
		internal float m_ResumeTime;
		internal int m_YieldFrame;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>Work that finishes at the start of the next frame (a scene or resource load).</summary>
	public class AsyncOperation : YieldInstruction
	{
		private readonly Action mComplete;
		private bool mIsDone;

		internal AsyncOperation(Action complete)
		{
			mComplete = complete;
			EngineLoop.sPendingOperations.Add(this);
		}

		public bool isDone
		{
			get { return mIsDone; }
		}

		internal void Complete()
		{
			Run();
			mIsDone = true;
		}

		internal virtual void Run()
		{
			mComplete();
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		private readonly string mPath;
		private Object mAsset;

		internal ResourceRequest(string path) : base(null)
		{
			mPath = path;
		}

		internal override void Run()
		{
			mAsset = Resources.Load(mPath);
		}

		/// <summary>The loaded asset, once isDone.</summary>
		public Object asset
		{
			get { return mAsset; }
		}
	}
}
