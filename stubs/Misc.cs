// Stand-in for small engine modules and plugins (Analytics, Profiling, image effects, UNet generated code, CarPath, I2.Loc, Stores); not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName)
		{
			return CustomEvent(customEventName, null);
		}

		/// <summary>
		/// Writes the event name and its key=value pairs as one console line and always returns Ok.
		/// Unity's Analytics queues the event for its online service and can return results other
		/// than Ok.
		/// </summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string data = eventData == null ? "" : " {" + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)) + "}";
			Console.Out.WriteLine("Analytics: " + customEventName + data);
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		public static long usedHeapSizeLong { get { return GC.GetTotalMemory(false); } }
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class PostEffectsBase : MonoBehaviour { }
	public class BlurOptimized : PostEffectsBase { }
	public class VignetteAndChromaticAberration : PostEffectsBase { }
	public class SunShafts : PostEffectsBase { }
	public class TiltShift : PostEffectsBase { }
	public class DepthOfField : PostEffectsBase { }
	public class DepthOfFieldDeprecated : PostEffectsBase { }
	public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
}

namespace Unity
{
	public static class GeneratedNetworkCode
	{
		/// <summary>Length first (-1 for null), then the values.</summary>
		public static void _WriteArrayInt32_None(NetworkWriter writer, int[] value)
		{
			writer.Write(value == null ? -1 : value.Length);
			if (value != null) foreach (int v in value) writer.Write(v);
		}

		public static int[] _ReadArrayInt32_None(NetworkReader reader)
		{
			int n = reader.ReadInt32();
			if (n < 0) return null;
			int[] value = new int[n];
			for (int i = 0; i < n; i++) value[i] = reader.ReadInt32();
			return value;
		}
	}
}

public class CarPath : MonoBehaviour
{
	public void ReevaluatePath() { }
}

namespace I2.Loc
{
	internal static class Namespace_Marker { }
}

namespace Stores
{
	internal static class Namespace_Marker { }
}
