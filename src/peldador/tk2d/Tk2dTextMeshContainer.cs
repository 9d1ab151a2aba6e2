/*
 * Gives the text formatter a 2D Toolkit text mesh: its text and the scale of its object.
 */
using UnityEngine;

namespace peldador.tk2d
{
	public class Tk2dTextMeshContainer
	{
		private readonly tk2dTextMesh mTextMesh;

		public Tk2dTextMeshContainer(tk2dTextMesh textMesh)
		{
			mTextMesh = textMesh;
		}

		public string Text
		{
			get { return mTextMesh.text; }
			set { mTextMesh.text = value; }
		}

		public Vector3 Scale
		{
			get { return mTextMesh.transform.localScale; }
			set { mTextMesh.transform.localScale = value; }
		}
	}
}
