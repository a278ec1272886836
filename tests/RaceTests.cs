/*
 * Checks race behaviour through scripted input. The tests cover the clock and chances shown at
 * level start, ad readiness, nitro refill, throttle, steering and reverse on the wheel colliders,
 * nitro effects, and checkpoint counting. Respawns after the car hits Bounds are checked too. Both
 * classes use the Play base for a fresh Level1 start and captured output.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RaceTests : Play
{
    [Fact]
    public void LevelStartsWithAdsTheRaceTimeChancesAndNitroRefilling()
    {
        Do("wait 2.5");
        // The clock splits elapsed seconds into minutes, seconds and milliseconds, so 2.5 s reads
        // 0M, 2S, 500Ms.
        Assert.Equal("0M:  2S:  500Ms", ui.Score.text);
        Assert.Equal("5", ui.chances.text);
        Assert.True(Advertisement.IsReady() && HZVideoAd.IsAvailable() && HZInterstitialAd.IsAvailable());
        ui.nitrousEnergy = 0.5f;
        Do("wait 1");
        // One second of refill from 0.5 gives 0.5 + 111.3/2000 ≈ 0.5557.
        Assert.Equal(0.5f + 111.3f / 2000, ui.NitrousBar.fillAmount, 3);
        Do("wait 72");
        // 2.5 + 1 + 72 = 75.5 s, which reads as 1 minute, 15 seconds, 500 ms.
        Assert.Equal("1M:  15S:  500Ms", ui.Score.text);
    }

    [Fact]
    public void DriveThrottleSteersByTheSpeedCurveLimitsReversesCoastsAndMovesTheWheels()
    {
        Do("axis Vertical 1", "wait 0.5");
        Assert.Equal(1, car.carDotProduct);
        Assert.Equal(50, car.wheelColliders[0].motorTorque);
        // Wheel meshes follow their colliders, and mesh 2 sits at 0.48 - 1.3 = -0.82 after half a
        // second of throttle.
        Assert.Equal(car.wheelColliders[2].transform.position.z, car.tireMeshes[2].position.z);
        Assert.Equal(0.48f - 1.3f, car.tireMeshes[2].position.z, 3);
        Do("axis Vertical 0", "axis Horizontal 1", "wait 0.04");
        Assert.Equal(0, car.wheelColliders[0].motorTorque);
        // With the throttle released, torque drops to 0, and full right steering gives a steer
        // angle of 27.5.
        Assert.Equal(27.5f, car.wheelColliders[0].steerAngle, 3);
        car.m_rigidBody.velocity = new Vector3(0, 0, 20);
        Do("axis Vertical 1", "wait 0.04");
        // Moving forward at 20 along z, full throttle gives wheel 1 a torque of -50, the opposite
        // sign of the 50 seen from standstill.
        Assert.Equal(-50, car.wheelColliders[1].motorTorque);
        Do("axis Vertical -1", "wait 0.06");
        // Full reverse stops forward motion within 0.06 s and then drives wheel 0 with negative
        // torque.
        Assert.Equal(0, car.m_rigidBody.velocity.z);
        Assert.Equal(-50, car.wheelColliders[0].motorTorque);
    }

    [Fact]
    public void NitroPushesDrainsTheBarLightsTheFireAndWidensTheCamera()
    {
        Do("hold Space", "wait 1");
        // Holding Space for one second takes carDotProduct to 5.9 and the bar down into 0.6–0.7,
        // and it plays nitrous once.
        Assert.Equal(5.9f, car.carDotProduct, 3);
        Assert.InRange(ui.NitrousBar.fillAmount, 0.6f, 0.7f);
        Assert.True(car.fire.enableEmission);
        Assert.Equal(new[] { "nitrous" }, Printed("sound: "));
        Assert.True(Camera.main.fieldOfView > 70);
        Do("release Space", "wait 1");
        Assert.False(car.fire.enableEmission);
        // Releasing Space stops the fire, brings the view back below 65 and lets the bar refill
        // into 0.72–0.8.
        Assert.True(Camera.main.fieldOfView < 65);
        Assert.InRange(ui.NitrousBar.fillAmount, 0.72f, 0.8f);
    }

    [Fact]
    public void EachCheckpointCountsOnceAndNotWithinASecondOfTheLast()
    {
        Do("wait 1.1", "enter CheckPoint1", "enter CheckPoint2");
        // CheckPoint2, entered in the same frame as CheckPoint1, falls inside the one-second
        // window and is ignored.
        Assert.Equal(1, Car.checkPointCount);
        Assert.Equal(new[] { "CheckPoint" }, Printed("sound: "));
        Do("wait 1.1", "enter CheckPoint1");
        Assert.Equal(1, Car.checkPointCount);
        // Re-entering CheckPoint1 neither counts nor restarts the window, so CheckPoint2 counts
        // right away, 1.1 s after the last counted checkpoint.
        Do("enter CheckPoint2");
        Assert.Equal(2, Car.checkPointCount);
    }
}

public class OutOfBoundsTests : Play
{
    [Fact]
    public void BoundsPutsTheCarBackAtItsCheckpointForOneChanceHeldForATenthOfASecond()
    {
        // Two Bounds hits in one frame cost a single chance, 5 to 4. The car is then held
        // kinematic for 0.1 s, and the next hit costs another chance.
        Do("wait 1.1", "enter CheckPoint1", "axis Vertical 1", "wait 1", "hit Bounds", "hit Bounds");
        Assert.Equal(100, car.transform.position.z);
        Assert.Equal(4, ui.chancesCount);
        Assert.True(car.m_rigidBody.isKinematic);
        Do("wait 0.1");
        Assert.False(car.m_rigidBody.isKinematic);
        Do("hit Bounds");
        Assert.Equal(3, ui.chancesCount);
    }

    [Fact]
    public void MoreCheckpointsThanRespawnPointsRespawnAtTheLast()
    {
        Do("wait 1.1", "enter CheckPoint1", "wait 1.1", "enter CheckPoint2");
        // The array is cut to two entries while two checkpoints are counted, so the respawn goes
        // to the last entry, at z 100.
        GameController.Static.checkPoints = new[] { GameController.Static.checkPoints[0], GameController.Static.checkPoints[1] };
        Do("hit Bounds");
        Assert.Equal(100, car.transform.position.z);
    }

    [Fact]
    public void AfterPlayAgainTheCarRespawnsAtTheLevelsStart()
    {
        Do("wait 1.1", "enter CheckPoint1", "wait 1.1", "enter CheckPoint2", "click PlayAgain", "wait 0.1", "hit Bounds");
        // After PlayAgain the respawn falls back to the level's start at z 0, despite the two
        // checkpoints counted before it.
        Assert.Equal(0, car.transform.position.z);
    }
}
