/*
 * Pulses the renderer's alpha as sin² of a growing phase. When buttonType names a known button,
 * Start also replaces the material's texture with that controller button's image.
 */
using System;
using tv.ouya.console.api;
using UnityEngine;

[Serializable]
public class scriptTextBlink : MonoBehaviour {
		public float blinkSpeed = 0.3f ;
		public string buttonType = string.Empty ;
		private float tAlpha ;

		public virtual void  Start ()
		{
				if (!(buttonType == string.Empty)) {
						OuyaController.ButtonData buttonData = null ;
						Texture2D img = null ;
						// A letter not listed leaves buttonData null and returns, so the existing
						// texture stays.
						if (buttonType == "O") buttonData = (OuyaController.getButtonData (96)) ;
						if (buttonType == "A") buttonData = (OuyaController.getButtonData (97)) ;
						if (buttonType == "Y") buttonData = (OuyaController.getButtonData (100)) ;
						if (buttonType == "U") buttonData = (OuyaController.getButtonData (99)) ;
						if (null == buttonData) return ;
						if (null == buttonData.buttonDrawable) return ;
						var bitmap = buttonData.buttonBitmap ;
						// The button bitmap is compressed to PNG in memory and loaded into a
						// Texture2D; LoadImage resizes the 0×0 texture. If the stream is empty,
						// img stays null and the material's texture is cleared.
						var stream = new java.io.ByteArrayOutputStream () ;
						bitmap.compress (Android.Graphics.Bitmap.CompressFormat.PNG, 100, stream) ;
						var bytes = stream.size () ;
						if (0 < bytes) {
								img = new Texture2D(0, 0) ;
								img.LoadImage (stream.toByteArray ()) ;
						}
						stream.close () ;
						((Renderer)gameObject.GetComponent<Renderer>()).material.mainTexture = img ;
				}
		}

		public virtual void  Update ()
		{
				// A zero or negative speed turns the blink off and leaves the colour as it is.
				if (blinkSpeed <= 0) return ;
				// sin² repeats every π, so one pulse takes 1/blinkSpeed seconds; the default of
				// 0.3 gives about 3.33 s.
				tAlpha += (Time.deltaTime * (Mathf.PI) * blinkSpeed) ;
				GetComponent<Renderer>().material.color = new Color(1, 1, 1, ((Mathf.Sin (tAlpha)) * (Mathf.Sin (
						tAlpha))));
		}

		public virtual void  Main ()
		{}
}
