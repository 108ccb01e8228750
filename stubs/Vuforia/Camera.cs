// Stand-in for the Vuforia AR camera SDK (not available here): camera device, camera image, renderer and manager, all remembering what they were told.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	// Holds the singletons; Host.Reset() drops them so each test starts fresh.
	static class VuforiaSingletons
	{
		static Dictionary<Type, object> all;

		public static T Get<T> () where T : new()
		{
			if (all == null) {
				all = new Dictionary<Type, object> ();
				Host.OnReset += all.Clear;
			}
			object o;
			if (!all.TryGetValue (typeof(T), out o)) all [typeof(T)] = o = new T ();
			return (T)o;
		}
	}

	public class CameraDevice
	{
		public enum CameraDirection { CAMERA_DEFAULT, CAMERA_BACK, CAMERA_FRONT }
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO, FOCUS_MODE_CONTINUOUSAUTO }

		public static CameraDevice Instance { get { return VuforiaSingletons.Get<CameraDevice> (); } }

		public bool IsInitialized, IsStarted, TorchOn;
		public CameraDirection Direction;
		public FocusMode Focus;
		// Host side: modes this device refuses, and the image it delivers per pixel format.
		public HashSet<FocusMode> RefusedFocusModes = new HashSet<FocusMode> ();
		public Dictionary<Image.PIXEL_FORMAT, Image> Images = new Dictionary<Image.PIXEL_FORMAT, Image> ();
		public Dictionary<Image.PIXEL_FORMAT, bool> FrameFormats = new Dictionary<Image.PIXEL_FORMAT, bool> ();

		/// <summary>
		/// Always succeeds; the real SDK can fail to open the camera.
		/// </summary>
		public bool Init (CameraDirection direction) { Direction = direction; IsInitialized = true; return true; }
		public bool Deinit () { IsInitialized = false; return true; }
		public bool Start () { IsStarted = true; return true; }
		public bool Stop () { IsStarted = false; return true; }
		public CameraDirection GetCameraDirection () { return Direction; }

		public bool SetFocusMode (FocusMode mode)
		{
			if (RefusedFocusModes.Contains (mode)) return false;
			Focus = mode;
			return true;
		}

		public bool SetFlashTorchMode (bool on) { TorchOn = on; return true; }
		public bool SetFrameFormat (Image.PIXEL_FORMAT format, bool enabled) { FrameFormats [format] = enabled; return true; }

		/// <summary>
		/// Ignores FrameFormats: the real SDK gives an image only for a format enabled with
		/// SetFrameFormat.
		/// </summary>
		public Image GetCameraImage (Image.PIXEL_FORMAT format)
		{
			Image image;
			Images.TryGetValue (format, out image);
			return image;
		}
	}

	public class Image
	{
		public enum PIXEL_FORMAT { UNKNOWN_FORMAT, RGB565, RGB888, GRAYSCALE, YUV, RGBA8888 }

		public Color[] Pixels;
		public void CopyToTexture (Texture2D texture) { texture.SetPixels (Pixels); }
	}

	public class QCARRenderer
	{
		public static QCARRenderer Instance { get { return VuforiaSingletons.Get<QCARRenderer> (); } }
		public bool IsPaused;
		public void Pause (bool pause) { IsPaused = pause; }
	}

	public class QCARManager
	{
		public static QCARManager Instance { get { return VuforiaSingletons.Get<QCARManager> (); } }
		public bool Initialized;
		public int InitCount, DeinitCount;
		public void Init () { Initialized = true; InitCount++; }
		public void Deinit () { Initialized = false; DeinitCount++; }
	}
}
