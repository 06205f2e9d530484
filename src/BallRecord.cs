/*
 * Replays the ball from recorded samples. Each record's Apply coroutine becomes the current
 * record, stops the one running before it, and moves the ball from the previous record's pose
 * toward its own across the gap between their timestamps. The static fields are shared by all ball
 * records.
 */
using UnityEngine;
using System.Collections;

public class BallRecord : ReplayRecord {
    internal static BallRecord lastRecord;
    internal static BallRecord currentRecord;
    internal Vector3 position;
    internal Vector3 velocity;
    internal Quaternion rotation;
    internal bool stop;

    public static void Stop() {
        if (currentRecord != null) {
            currentRecord.stop = true;
        }
        currentRecord = null;
        lastRecord = null;
    }

    public override IEnumerator Apply() {
        if (currentRecord != null) {
            currentRecord.stop = true;
        }
        lastRecord = currentRecord;
        currentRecord = this;
        stop = false;

        // The first record after Stop only becomes current; the ball is not moved.
        if (lastRecord != null) {
            Transform tTransform = PitchManager.Instance.ballTrans;
            Rigidbody tRigidbody = tTransform.rigidbody;

            tTransform.position = lastRecord.position;
            tRigidbody.velocity = Vector3.zero;
            tRigidbody.angularVelocity = Vector3.zero;
            tRigidbody.rotation = rotation;

            if (!tTransform.gameObject.active)
                tTransform.gameObject.SetActiveRecursively(true);

            float elapsedTime = lastRecord.time;
            while (!stop) {
                elapsedTime += Time.smoothDeltaTime;
                // Example: times 2.0 and 2.5, 0.1 s elapsed gives 0.2; Lerp clamps above 1, so the
                // ball holds this pose until stopped.
                float lerp = (elapsedTime - lastRecord.time) / (time - lastRecord.time);

                tTransform.rotation = Quaternion.Lerp(lastRecord.rotation, rotation, lerp);
                tTransform.position = Vector3.Lerp(lastRecord.position, position, lerp);
                yield return null;
            }
        }
    }
}
