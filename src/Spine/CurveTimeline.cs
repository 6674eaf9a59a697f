namespace Spine {
	/// <summary>
	/// A timeline whose keyframes ease into the next one along a curve: linear unless set stepped or
	/// to a bezier. Curve i shapes the change from keyframe i to keyframe i + 1.
	/// </summary>
	public abstract class CurveTimeline {
		const float LINEAR = 0, STEPPED = 1, BEZIER = 2;

		// Five floats per curve: type, then the bezier control points cx1, cy1, cx2, cy2.
		private float[] curves;

		public CurveTimeline (int frameCount) {
			curves = new float[(frameCount > 1 ? frameCount - 1 : 0) * 5];
		}

		public abstract void Apply (Skeleton skeleton, float time, float alpha);

		/** The value stays at keyframe frameIndex until the next keyframe. */
		public void SetStepped (int frameIndex) {
			curves[frameIndex * 5] = STEPPED;
		}

		/** A bezier from (0, 0) to (1, 1) with control points (cx1, cy1) and (cx2, cy2), each
		 * coordinate within 0..1: x is the share of time passed, y the share of the change made. */
		public void SetCurve (int frameIndex, float cx1, float cy1, float cx2, float cy2) {
			int i = frameIndex * 5;
			curves[i] = BEZIER;
			curves[i + 1] = cx1;
			curves[i + 2] = cy1;
			curves[i + 3] = cx2;
			curves[i + 4] = cy2;
		}

		/** Maps the share of time passed between keyframe frameIndex and the next to the share of
		 * the change: at 0.5 a linear curve gives 0.5, a stepped one 0. */
		public float GetCurvePercent (int frameIndex, float percent) {
			int i = frameIndex * 5;
			if (curves[i] == LINEAR) return percent;
			if (curves[i] == STEPPED) return 0;
			float cx1 = curves[i + 1], cy1 = curves[i + 2], cx2 = curves[i + 3], cy2 = curves[i + 4];
			// x(t) rises with t when the control points lie within 0..1, so halving the interval
			// finds the t whose x is percent.
			float low = 0, high = 1, t = percent;
			for (int n = 0; n < 20; n++) {
				t = (low + high) / 2;
				if (Bezier(t, cx1, cx2) < percent) low = t; else high = t;
			}
			return Bezier(t, cy1, cy2);
		}

		static float Bezier (float t, float c1, float c2) {
			float u = 1 - t;
			return 3 * u * u * t * c1 + 3 * u * t * t * c2 + t * t * t;
		}
	}
}
