/*
 * Base component for a textured quad. It caches the MeshRenderer, exposes its enabled flag and
 * sorting order, and owns the texture in MyTex2D. LoadTexture puts the texture on the material and
 * scales the transform to the texture's pixel size; the async form first reads the file from
 * StreamingAssets. Awake and OnDestroy only forward to the virtual PadAwake and PadDestroy hooks,
 * which subclasses extend.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stem
{
	public class PadHaikei : MonoBehaviour
	{
		MeshRenderer _MyRender;
		public Texture2D	MyTex2D;

		public bool Visible {
			get { return MyRender.enabled; }
			set { MyRender.enabled = value; }
		}
		public int SortingOrder {
			get { return MyRender.sortingOrder; }
			set { MyRender.sortingOrder = value; }
		}

		protected MeshRenderer	MyRender {
			get {
				if (_MyRender==null)
				{
					_MyRender = transform.GetComponent<MeshRenderer>();
				}
				return _MyRender;
			}
		}

		//----------
		void Awake()
		{
			PadAwake();
		}

		//----------
		protected virtual void PadAwake()
		{
			// Reading material gives this renderer its own material instance, which is then named
			// after the object.
			MyRender.material.name = name;
		}

		//----------
		void OnDestroy()
		{
			PadDestroy();
		}

		//----------
		protected virtual void PadDestroy()
		{
			// Unhooks the owned texture from the material before destroying it.
			Material mtx = MyRender.material;
			if (MyTex2D != null)
			{
				mtx.mainTexture = null;
				DestroyImmediate(MyTex2D);
				MyTex2D = null;
			}
	
		}
		
		//----------	テクスチャの読み込みと表示
		public virtual void LoadTexture(Texture2D tex)
		{
			MyTex2D = tex;
			Material mtx = MyRender.material;
			mtx.mainTexture = tex;
			mtx.name = mtx.mainTexture.name;
			// One world unit per texel, so a 64x32 texture gives a 64x32 quad.
			transform.localScale = new Vector3(tex.width, tex.height, 1);
		}

		//----------
		public virtual void LoadTextureAsync(string path)
		{
			StartCoroutine( LoadTexture(path) );
		}

		//----------
		protected IEnumerator LoadTexture(string path)
		{
			// The path is relative to StreamingAssets, and the name is the file name without its
			// last extension, so b.c.png becomes b.c.
			path = "file://" + Application.streamingAssetsPath + "/" + path;
			string[] pp = path.Split('/');
			string[] tt = pp[pp.Length-1].Split('.');
			string name = string.Join(".", tt, 0, tt.Length-1);
			Texture2D tex = null;

			using (WWW www = new WWW(path))
			{
				yield return www;
				tex = www.texture;
				tex.name = name;
				tex.filterMode = FilterMode.Bilinear;
				tex.wrapMode = TextureWrapMode.Clamp;
			}
			LoadTexture(tex);
		}

	}

}
