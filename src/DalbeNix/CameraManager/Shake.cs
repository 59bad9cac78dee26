/*
 * Describes a camera shake as an asset and turns it, over time, into a translation-and-rotation
 * matrix. An asset or a Create result acts as a template: Play copies its settings into a new
 * instance and calls Initialize, which picks random per-axis seeds and records the start time.
 * Each call to ComputeMatrix scales the move and rotate extents by the easing for the current
 * progress, multiplies them by Perlin or sine noise, and builds the matrix. IsDone reports when a
 * timed shake has run its duration, and Stop ends a shake early or turns a loop into a finished
 * one.
 */
using UnityEngine;

namespace DalbeNix.CameraManager
{
    [CreateAssetMenu]
    public class Shake : ScriptableObject
    {
        public enum SmoothTypes
        {
            Constant,
            EaseIn,
            EaseOut,
            EaseInOut
        }

        public enum NoiseTypes
        {
            Perlin,
            Sin
        }

        private const float TRANSITION_DURATION = 1f;
        private const float SEED_RANGE = 1000f;

        [SerializeField, Tooltip("Type")] private SmoothTypes smooth = SmoothTypes.Constant;
        [SerializeField, Tooltip("Noise")] private NoiseTypes noise = NoiseTypes.Perlin;
        /// <summary>
        /// Per-axis peak of the translation noise; the rotate extent below works the same way, in
        /// Euler degrees, since ComputeMatrix passes it to Quaternion.Euler.
        /// </summary>
        [SerializeField, Tooltip("Move Extent")] private Vector3 moveExtent = Vector3.zero;
        [SerializeField, Tooltip("Rotate Extent")] private Vector3 rotateExtent = Vector3.zero;
        /// <summary>
        /// Multiplies Time.time when sampling the noise, so higher values shake faster.
        /// </summary>
        [SerializeField, Tooltip("Speed")] private float speed = 1f;
        /// <summary>
        /// When true, Progress never reaches 1 and the shake runs until Stop.
        /// </summary>
        [SerializeField, Tooltip("Amplitude")] private bool loop = false;
        [SerializeField, Tooltip("Duration")] private float duration = .5f;

        /// <summary>
        /// Set by Initialize; each axis's value picks its Perlin row or sine phase, and move and
        /// rotate share the same seed.
        /// </summary>
        private Vector3 seed = Vector3.zero;
        private float startTime = 0f;

        /// <summary>
        /// Looping shake: the 0.01 duration has no effect while loop is true, and Stop replaces it
        /// with the elapsed time.
        /// </summary>
        public static Shake Create(SmoothTypes _smooth, NoiseTypes _noise, Vector3 _moveExtent, Vector3 _rotateExtent, float _speed)
        {
            return Create(_smooth, _noise, _moveExtent, _rotateExtent, _speed, true, 0.01f);
        }

        public static Shake Create(SmoothTypes _smooth, NoiseTypes _noise, Vector3 _moveExtent, Vector3 _rotateExtent, float _speed, float _duration)
        {
            return Create(_smooth, _noise, _moveExtent, _rotateExtent, _speed, false, _duration);
        }

        /// <summary>
        /// Each shake built here is an in-memory instance named "Shake", not a saved asset.
        /// </summary>
        private static Shake Create(SmoothTypes _smooth, NoiseTypes _noise, Vector3 _moveExtent, Vector3 _rotateExtent, float _speed, bool _loop, float _duration)
        {
            Shake shake = CreateInstance<Shake>();
            shake.smooth = _smooth;
            shake.noise = _noise;
            shake.moveExtent = _moveExtent;
            shake.rotateExtent = _rotateExtent;
            shake.speed = _speed;
            shake.loop = _loop;
            shake.duration = _duration;
            shake.name = "Shake";

            return shake;
        }

        /// <summary>
        /// Seeds fall in [1, 1000), so each axis starts at a different point in its noise.
        /// </summary>
        public void Initialize()
        {
            seed.x = Random.Range(1f, SEED_RANGE);
            seed.y = Random.Range(1f, SEED_RANGE);
            seed.z = Random.Range(1f, SEED_RANGE);

            startTime = Time.time;
        }

        /// <summary>
        /// Setting duration to the time already elapsed makes Progress reach 1, so IsDone turns
        /// true. For example, a shake started at 3 s and stopped at 5 s gets duration 2, giving
        /// Progress 1 at once. With _immediate the extents are also zeroed, so ComputeMatrix
        /// returns no offset or rotation.
        /// </summary>
        public void Stop(bool _immediate = false)
        {
            if (_immediate)
            {
                moveExtent = Vector3.zero;
                rotateExtent = Vector3.zero;
            }

            loop = false;
            duration = Time.time - startTime;
        }

        /// <summary>
        /// Works on a fresh copy, so the template's seed, start time and any Stop changes stay off
        /// the original, and each Play gets its own seeds.
        /// </summary>
        public Shake Play()
        {
            Shake shake = Create(smooth, noise, moveExtent, rotateExtent, speed, loop, duration);
            shake.Initialize();

            return shake;
        }

        public Matrix4x4 ComputeMatrix()
        {
            Vector3 moveExtentAdjusted = AdjustExtents(moveExtent, smooth);
            Vector3 moveNoise = ApplyNoise(seed, moveExtentAdjusted);

            Vector3 rotateExtentAdjusted = AdjustExtents(rotateExtent, smooth);
            Vector3 rotateNoise = ApplyNoise(seed, rotateExtentAdjusted);

            return Matrix4x4.TRS(moveNoise, Quaternion.Euler(rotateNoise), Vector3.one);
        }

        public bool IsDone()
        {
            return Progress() >= 1f;
        }

        /// <summary>
        /// For a timed shake this is elapsed time over duration: 0 at start, 1 at the end and above
        /// 1 afterwards; 0.25 s into a 0.5 s shake gives 0.5.
        /// </summary>
        private float Progress()
        {
            if (loop)
                return float.MinValue;

            return (Time.time - startTime) / duration;
        }

        /// <summary>
        /// With the EaseOut arguments (1, .15), half is -0.425 and recBase is 1 / 0.575 ≈ 1.739.
        /// The factor is therefore 1 at progress 0, about 0.68 at 0.5 and about 0.04 at 1, a smooth
        /// falloff.
        /// </summary>
        private float ApplyEaseOutSin(float _start, float _end, float _value)
        {
            float half = (_end - _start) * .5f;
            float recBase = 1f / (_end - half);
            float scaled = _value * recBase;
            float offset = Mathf.Sin(half * (scaled * scaled));

            return _start + offset;
        }

        private Vector3 AdjustExtents(Vector3 _extents, SmoothTypes _smooth)
        {
            // A loop has no progress to ease by: it shakes at its full extents.
            switch (loop ? SmoothTypes.Constant : _smooth)
            {
                case SmoothTypes.Constant:
                    break;

                // Extents grow linearly from zero toward full size as the shake runs.
                case SmoothTypes.EaseIn:
                    _extents *= Progress();
                    break;

                case SmoothTypes.EaseOut:
                    _extents *= ApplyEaseOutSin(1f, .15f, Progress());
                    break;

                // A triangle: extents rise to half size at the midpoint, then fall back to zero at
                // the end.
                case SmoothTypes.EaseInOut:
                    if (Progress() < .5f)
                    {
                        _extents *= Progress();
                    }
                    else
                    {
                        _extents *= (1f - Progress());
                    }
                    break;

                default:
                    break;
            }

            return _extents;
        }

        private Vector3 ApplyNoise(Vector3 _seed, Vector3 _amplitude)
        {
            float x = Time.time * speed;
            Vector3 vector;

            switch (noise)
            {
                // PerlinNoise gives roughly 0 to 1, remapped to -1 to 1; each axis reads its own
                // seed row while time moves along the other coordinate.
                case NoiseTypes.Perlin:
                    vector = new Vector3(
                        Mathf.PerlinNoise(_seed.x, x) * 2f - 1f,
                        Mathf.PerlinNoise(_seed.y, x) * 2f - 1f,
                        Mathf.PerlinNoise(_seed.z, x) * 2f - 1f);
                    break;

                // The seed acts as a per-axis phase offset, giving values from -1 to 1.
                case NoiseTypes.Sin:
                    vector = new Vector3(
                        Mathf.Sin(x + _seed.x),
                        Mathf.Sin(x + _seed.y),
                        Mathf.Sin(x + _seed.z));
                    break;

                default:
                    vector = Vector3.zero;
                    break;
            }

            // Component-wise multiply by the eased extents.
            return Vector3.Scale(vector, _amplitude);
        }
    }
}
