/*
 * Declares an animator that moves a view through a loaded set of viewpoints, with events raised
 * when it starts, ends or breaks and around each viewpoint it reaches. Properties set looping,
 * stop and sequence durations, random choice and the stereo eye, while quality, drawing and timing
 * go to pluggable controllers.
 */
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Wrapper3D.ViewpointsAnimation
{
  public interface IViewpointsAnimator
  {
    event System.EventHandler AnimationBreak;
    event System.EventHandler AnimationStarted;
    event System.EventHandler AnimationEnded;
    event System.Action<Viewpoint, Viewpoint> BeforeReachingVP;
    event System.Action<Viewpoint, Viewpoint> AfterReachingVP;
    event System.Action<Viewpoint> ShowFirstVP;
    event System.Action<Viewpoint> ViewpointReached;
    event System.Action<Viewpoint> ViewpointShowEnd;
    bool LeftEye { get; set; }
    bool Loop { get; set; }
    int ViewpointStopDuration { get; set; }
    int ViewpointsSequenceDuration { get; set; }
    bool ShowRandomViewpoint { get; set; }
    /// <summary>
    /// These controllers are the interfaces declared alongside; the time controllers in this
    /// namespace measure progress either in elapsed milliseconds or in drawn frames.
    /// </summary>
    IViewpointsAnimatorQualityController QualityController { get; set; }
    IViewpointsAnimatorDrawController DrawController { get; set; }
    IViewpointsAnimatorTimeController TimeController { get; set; }
    bool IsAnimationStarted { get; }
    void LoadViewpoints(Viewpoint[] viewpoints);
    void BeginAnimationForVideoPreview();
    void BeginAnimationForVideo();
    void BeginAnimation();
    void BeginAnimation(Viewpoint startViewpoint, Viewpoint homeViewpoint);
    void BeginAnimationViewpointWithTarget(Viewpoint startViewpoint, Viewpoint homeViewpoint);
    void MoveToViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint);
    void EndAnimation();
    void GotoViewpoint(int number);
    void GotoNextViewpoint();
    void SetFirstViewpoint();
    void SetNextViewpoint();
    void SetPreviousViewpoint();
    void GotoPrevViewpoint();
    void BreakAnimation();
  }
}
