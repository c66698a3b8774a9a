/*
 * Draws stacked shockwave layers over a sprite-sized quad. Start builds the quad mesh and
 * schedules four layer configurations through ShockwaveFactory, each with its own render queue and
 * delay. Each layer gets a coroutine that waits out its delay and then asks the factory for a
 * Material. Update redraws the mesh with every material created so far. Layers therefore appear
 * one by one as their delays expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TOT.Effects
{
	/// <summary>
	/// Shockwave
	/// 
	/// ! requires a Sprite Renderer to properly position the shockwave
	/// 	and bring it to life
	/// 
	/// Known Issues:
	/// * perspective camera and ortographic camera could yield some
	/// 		unexpected results due to the screen to world adjustments
	/// </summary>
	[RequireComponent(typeof (SpriteRenderer))]
	public class Shockwave : MonoBehaviour
	{
		public Sprite sprite;
		public List<Material> materials { get; private set; }

		public Mesh mesh { get; private set; }

		void Start ()
		{
			// Only the layers whose delay has elapsed are in this list; Update draws nothing while
			// it is empty.
			materials = new List<Material> (1000);
			mesh = CreateMesh ();

			int num = GetComponent<SpriteRenderer> ().material.renderQueue;

			print (num);
			// Each layer's render queue is this base plus its index 0–3, so the layers keep the
			// order in which they are added here.
			int num1 = 1048576;
			print (num1);
			// The first layer has zero delay and zero duration. The later layers start at 0.1, 0.5
			// and 1.0 s with a widening carrier wave.
			AddMaterial (new ShockwaveFactory ()
				.SetParent (transform)
				.SetSprite (sprite)
				.SetQueue (0 + num1)
				.SetDurationTime (0.0f)
				.SetDelay (0.0f));
			AddMaterial (new ShockwaveFactory ()
				.SetParent (transform)
				.SetSprite (sprite)
				.SetQueue (1 + num1)
				.SetCarrierWaveDiameter (0.025f)
				.SetDelay (0.1f));
			AddMaterial (new ShockwaveFactory ()
				.SetParent (transform)
				.SetSprite (sprite)
				.SetQueue (2 + num1)
				.SetCarrierWaveDiameter (0.03f)
				.SetDelay (0.5f));
			AddMaterial (new ShockwaveFactory ()
				.SetParent (transform)
				.SetSprite (sprite)
				.SetQueue (3 + num1)
				.SetCarrierWaveDiameter (0.035f)
				.SetDelay (1.0f));
		}

		private void AddMaterial (ShockwaveFactory props)
		{
			StartCoroutine (DebounceMaterial (props));
		}

		private IEnumerator DebounceMaterial (ShockwaveFactory props)
		{
			// The Material is built only after the wait, so the epicentre is computed from the
			// transform's position at that moment.
			yield return new WaitForSeconds (props.delay);

			materials.Add (props.Materialize ());
		}

		private Mesh CreateMesh ()
		{
			Texture2D source = sprite.texture;

			// Vertices run from -w to w, so the quad spans twice the sprite's world size: for
			// example, 256 px at 100 pixels per unit gives w = 2.56 and a width of 5.12.
			float w = sprite.textureRect.width / sprite.pixelsPerUnit;
			float h = sprite.textureRect.height / sprite.pixelsPerUnit;
			Mesh msh = new Mesh ();
			msh.vertices = new Vector3[] { new Vector3 (-w, -h, 0), new Vector3 (w, -h, 0),
	             new Vector3(w, h, 0), new Vector3(-w, h, 0) };
			msh.uv = new Vector2[] { new Vector2 (0, 0), new Vector2 (0, 1), new Vector2 (1, 1), new Vector2 (1, 0) };
			// Two triangles, 0-1-2 and 0-2-3, cover the quad.
			msh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
			msh.RecalculateBounds ();
			msh.RecalculateNormals ();
			return msh;
		}

		/// <summary>
		/// Graphics.DrawMesh queues a mesh for the current frame only, so every material is
		/// submitted again on every Update.
		/// </summary>
		void Update ()
		{
			if (materials.Count == 0)
				return;

			int layer = gameObject.layer;

			Graphics.DrawMesh (mesh, transform.localToWorldMatrix, materials [0], layer, null, 0);
			for (int i = 1; i < materials.Count; i++)
				Graphics.DrawMesh (mesh, transform.localToWorldMatrix, materials [i], layer, null, 0);
		}
	}

	/// <summary>
	/// A chained builder of shockwave shader parameters. Each setter stores one value and returns
	/// the same instance, and Materialize copies the values into a new Material for the
	/// Custom/Shockwave shader.
	/// </summary>
	public class ShockwaveFactory
	{
		public Transform transform { get; private set; }

		public Color color { get; private set; }

		public Sprite sprite { get; private set; }

		public Vector2 epicentre { get; private set; }

		public float lensCurvature { get; private set; }

		public float carrierWaveDiameter { get; private set; }

		public float refractionIndex { get; private set; }

		public float duration { get; private set; }

		public float radius { get; private set; }

		public int renderQueue { get; private set; }

		public float delay { get; private set; }

		public ShockwaveFactory ()
		{
			// Defaults are white, centred epicentre (0.5, 0.5), lens curvature 1, carrier width
			// 0.025, refraction 1, radius 2 and duration 1. Delay, render queue and sprite keep
			// their zero or null values until set.
			SetParent (null)
				.SetColor (new Color32 (0xff, 0xff, 0xff, 0xff))
				.SetEpicentre (Vector2.one * 0.5f)
				.SetLensCurvature (1.0f)
				.SetCarrierWaveDiameter (0.025f)
				.SetRefractionIndex (1.0f)
				.SetRadius (2.0f)
				.SetDurationTime (1.0f);
		}

		public ShockwaveFactory SetQueue (int queue)
		{
			renderQueue = queue;
			return this;
		}

		public ShockwaveFactory SetParent (Transform transform)
		{
			this.transform = transform;
			return this;
		}

		public ShockwaveFactory SetDelay (float delay)
		{
			this.delay = delay;
			return this;
		}

		public ShockwaveFactory SetColor (Color clr)
		{
			this.color = clr;
			return this;
		}

		public ShockwaveFactory SetEpicentre (Vector2 epicentre)
		{
			this.epicentre = epicentre;
			return this;
		}

		public ShockwaveFactory SetSprite (Sprite sprite)
		{
			this.sprite = sprite;
			return this;
		}

		public ShockwaveFactory SetLensCurvature (float lensCurvature)
		{
			this.lensCurvature = lensCurvature;
			return this;
		}

		public ShockwaveFactory SetCarrierWaveDiameter (float carrierWaveDiameter)
		{
			this.carrierWaveDiameter = carrierWaveDiameter;
			return this;
		}

		public ShockwaveFactory SetRefractionIndex (float refractionIndex)
		{
			this.refractionIndex = refractionIndex;
			return this;
		}

		public ShockwaveFactory SetRadius (float radius)
		{
			this.radius = radius;
			return this;
		}

		public ShockwaveFactory SetDurationTime (float duration)
		{
			this.duration = duration;
			return this;
		}

		public Material Materialize ()
		{
			Material material = new Material (Shader.Find ("Custom/Shockwave"));
			Texture2D texture = sprite.texture;

			material.SetTexture ("_MainTex", texture);
			if(!ReferenceEquals(null, texture)) {
				float texRatio = 1.0f;
				// The ratio is always the short side over the long side, so it never exceeds 1: a
				// 512×256 texture gives 0.5.
				if(texture.width > texture.height) {
					texRatio = (float)texture.height / texture.width;
				} else {
					texRatio = (float)texture.width / texture.height;
				}

				material.SetFloat ("_TexRatio", texRatio);
			}
			material.SetColor ("_Color", color);
			material.SetFloat ("_LensCurvature", lensCurvature);
			material.SetFloat ("_CarrierWaveWidth", carrierWaveDiameter);
			material.SetFloat ("_RefractionIndex", refractionIndex);
			material.SetFloat ("_Radius", radius);
			material.SetFloat ("_Duration", duration);
			material.SetFloat ("_Delay", delay);
			material.renderQueue = renderQueue;

			if(!ReferenceEquals(null, transform)) {
				int ppu = (int) sprite.pixelsPerUnit;
				Vector2 halfTextureSize = new Vector2 (texture.width, texture.height) * 0.5f;
				// The local epicentre is moved to world space and scaled by pixels-per-unit
				// rounded down to an even number (101 becomes 100). Half the texture size is
				// added, and the result is divided by the full size to give texture-relative
				// coordinates. With ppu 100, a 512×512 texture and the transform at the origin,
				// (0.5, 0.5) becomes 306/512 ≈ 0.598 on each axis.
				Vector2 screenEpicentre = (Vector2)transform.TransformPoint (epicentre) * ((ppu >> 1) << 1) + halfTextureSize;
				halfTextureSize *= 2.0f;
				screenEpicentre = new Vector2 (screenEpicentre.x / halfTextureSize.x, screenEpicentre.y / halfTextureSize.y);
				material.SetVector ("_Epicentre", screenEpicentre);
			} else {
				// Without a parent the epicentre is passed to the shader unchanged.
				material.SetVector ("_Epicentre", epicentre);
			}

			return material;
		}
	}

}
