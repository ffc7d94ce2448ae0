/*
 * Checks small components one at a time, each built by hand on a fresh object through the Scenes
 * helpers rather than loaded from a scene. Each test sets a component's inputs, advances frames
 * with Host, and reads back the transform, Rigidbody, GUI text or log it should have changed.
 */
using UnityEngine;
using Xunit;

public class SmallScriptTests : GameTest
{
    [Fact]
    public void AppPromotionPanel_IsInViewOnlyWhenBothRewardsAreEarned()
    {
        RectTransform panel = Scenes.Add<RectTransform>("AppPromotion");
        panel.gameObject.AddComponent<AppPromotionController>();
        Scenes.Obj("App", Scenes.Obj("Panel", panel).transform);
        PlayerPrefs.SetInt("RatingRewardEarned", 1);
        Host.Step(Frame);
        // With only the rating reward the panel is pushed 1000 to the right, and with both rewards
        // it sits at zero offsets.
        Assert.Equal(new Vector2(1000, 0), panel.offsetMin);
        PlayerPrefs.SetInt("GooglePlusRewardEarned", 1);
        Host.Step(Frame);
        Assert.Equal(Vector2.zero, panel.offsetMin);
        Assert.Equal(Vector2.zero, panel.offsetMax);
    }

    [Fact]
    public void CameraShake_MovesTheCameraForTheShakeTimeOnly()
    {
        CameraShake shake = Scenes.Add<CameraShake>("Camera");
        // A 0.5 s shake moves the camera; after 0.52 s the timer is spent, and the position
        // returns to zero and stays there.
        shake.ShakingCam(0.5f);
        Host.Run(0.2f);
        Assert.NotEqual(Vector3.zero, shake.transform.position);
        Host.Run(0.32f);
        Assert.True(shake.shake <= 0);
        Assert.Equal(Vector3.zero, shake.transform.position);
        Host.Run(0.2f);
        Assert.Equal(Vector3.zero, shake.transform.position);
    }

    [Fact]
    public void ScreenPlacementAndXScale()
    {
        // With the camera 10 back from the origin, Middle maps to the origin and opposite corners
        // mirror each other.
        Scenes.Add<Camera>("Main Camera", null, "MainCamera").transform.position = new Vector3(0, 0, -10);
        Transform item = Scenes.Obj("Item").transform;
        item.ScreenPlacement(ScreenPosition.Middle);
        AssertNear(Vector3.zero, item.position);
        item.ScreenPlacement(ScreenPosition.UpperLeft);
        Vector3 upperLeft = item.position;
        item.gameObject.ScreenPlacement(ScreenPosition.LowerRight);
        AssertNear(new Vector3(-upperLeft.x, -upperLeft.y, 0), item.position);
        // Half a screen in from a corner is its middle.
        item.ScreenPlacement(ScreenPosition.LowerLeft, new Vector2(640, 360));
        AssertNear(Vector3.zero, item.position);

        XScaleModifayer scaled = Scenes.Obj("Scaled").AddComponent<XScaleModifayer>();
        // The width holds at 128 both before and after a frame; with scaleDownOnly set, a scale of
        // 1 stays 1.
        Assert.Equal(128, PreviewScreenUtil.getObjectBounds(scaled.gameObject).width, 2);
        Host.Step(Frame);
        Assert.Equal(128, PreviewScreenUtil.getObjectBounds(scaled.gameObject).width, 2);
        // Scaling down only: a narrower object keeps its scale.
        scaled.scaleDownOnly = true;
        scaled.transform.localScale = new Vector3(1, 1, 1);
        Host.Step(Frame);
        Assert.Equal(1, scaled.transform.localScale.x);
    }

    [Fact]
    public void CentreOfMass_TakesTheComTransformOverTheVector()
    {
        GameObject body = Scenes.Obj("Body");
        Rigidbody rb = body.AddComponent<Rigidbody>();
        CentreOfMass com = body.AddComponent<CentreOfMass>();
        com.COM_V3 = new Vector3(0, 1, 0);
        Host.Step(Frame);
        Assert.Equal(new Vector3(0, 1, 0), rb.centerOfMass);
        GameObject other = Scenes.Obj("Other");
        other.AddComponent<Rigidbody>();
        CentreOfMass withTransform = other.AddComponent<CentreOfMass>();
        withTransform.COM_V3 = new Vector3(0, 1, 0);
        // A COM child wins over COM_V3, and the centre of mass takes the child's local position.
        withTransform.COM = Scenes.Obj("COM", other.transform).transform;
        withTransform.COM.localPosition = new Vector3(0, -0.5f, 0.2f);
        Host.Step(Frame);
        Assert.Equal(new Vector3(0, -0.5f, 0.2f), other.GetComponent<Rigidbody>().centerOfMass);
    }

    [Fact]
    public void FpsDisplay_ReportsFramesAndTimeEachSecondOfRealTime()
    {
        ShowFps fps = Scenes.Obj("Fps").AddComponent<ShowFps>();
        Time.timeScale = 0.5f;
        // Time scale 0.5 does not slow the count: after 50 frames the display does not exist yet.
        Host.Run(1f, 0.02f);
        Assert.True(GameObject.Find("FPS Display") == null);
        Host.Run(0.04f, 0.02f);
        // 52 frames over 1.02 s of real time, whatever the time scale.
        Assert.Equal("19.6ms 50.98FPS", GameObject.Find("FPS Display").GetComponent<GUIText>().text);
        // Disabling the component removes the display object.
        fps.enabled = false;
        Assert.True(GameObject.Find("FPS Display") == null);
    }

    [Fact]
    public void PlayServicesConnectExample_ConnectsAndHearsBack()
    {
        GameObject example = Scenes.Obj("Example");
        example.AddComponent<JSUseExample>();
        // With no bridge on the object the connect click only logs the missing receiver; once the
        // bridge is added, the state goes to connected and both events are logged.
        Host.ClickGUI("Connect");
        Host.Step(Frame);
        Assert.True(Logged("Error: SendMessage ConnectToPlaySertivce has no receiver!"));
        example.AddComponent<GooglePlayServicesBridge>();
        Host.ClickGUI("Connect");
        Host.Step(Frame);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        Assert.True(Logged("Player Connected Event received"));
        GooglePlayConnection.instance.disconnect();
        Assert.True(Logged("Player Disconected Event received"));
    }
}
