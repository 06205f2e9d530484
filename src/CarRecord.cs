/*
 * Replays one car from recorded samples in the same way as ball records, but keeps the current and
 * previous record on that car's CarBase, so each car interpolates independently. Apply finds the
 * car by carId and logs the id and ends if none is found. On a car's first record it only
 * registers it.
 */
using UnityEngine;
using System.Collections;

public class CarRecord : ReplayRecord {
    internal Vector3 position;
    internal Quaternion rotation;
    internal bool stop;
    //  回放增加车的ID
    internal int carId;

    public override IEnumerator Apply() {
        Transform C = CarManager.Instance.GetCar(carId);

        if (C == null)
        {
            Debug.LogError(carId);
            yield break;
        }
            
        CarBase car = C.GetComponent<CarBase>();
        Rigidbody carRigidbody = car.mRigidbody;

        if (car.currentRecord != null) {
            car.currentRecord.stop = true;
        }
        car.lastRecord = car.currentRecord;
        car.currentRecord = this;
        stop = false;
        
        if (car.lastRecord == null)
        {
            yield break;
        }

        C.position = car.lastRecord.position;
        C.rotation = rotation;
        carRigidbody.velocity = Vector3.zero;
        carRigidbody.angularVelocity = Vector3.zero;

        float elapsedTime = car.lastRecord.time;
        while (!stop) {
            elapsedTime += Time.smoothDeltaTime;
            float lerp = (elapsedTime - car.lastRecord.time) / (time - car.lastRecord.time);

            C.position = Vector3.Lerp(car.lastRecord.position, position, lerp);
            // car.currentRecord is this record here, since a newer one sets stop before replacing
            // it.
            C.rotation = Quaternion.Lerp(car.lastRecord.rotation, car.currentRecord.rotation, lerp);
            yield return null;
        }
    }
}
