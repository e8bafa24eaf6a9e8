/*
 * Plays a camera tour through an array of viewpoints on the calling thread. Each viewpoint is held
 * for ViewpointStopDuration, then the camera is interpolated to the next one along a line or an
 * arc, and a viewpoint with a target is circled to its OppositeViewpoint and back. All motion goes
 * through one set of fields (coord, pan, tilt, angleOfView, offset): AnimateLine and AnimateArc
 * write them, and SetCamera copies them into the provider's camera before DrawController draws the
 * frame. The frame loops pump Application.DoEvents, so EndAnimation, BreakAnimation and the Goto
 * methods called during that pumping set flags that the next frame checks. BeginAnimation needs
 * LoadViewpoints first; the other Begin methods end at once without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Viewpoints;
using static Priteza.Framework.Get;
using Priteza.Geom2D;
using Priteza.Geom3D;
namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    /// <summary>
    /// Класс обеспечивает воспроизведение видовых точек миниатюр на сцене.
    /// </summary>
    public class ViewpointsAnimator : IViewpointsAnimator
    {
        #region events
        /// <summary>Событие возникает перед вызовом обработки действия показа видовой точки</summary>
        public event Action<Viewpoint, Viewpoint> BeforeReachingVP;

        /// <summary>Событие возникает после окончания вызова обработки действия показа видовой точки</summary>
        public event Action<Viewpoint, Viewpoint> AfterReachingVP;

        /// <summary>Событие возникает если началось отображение viewpoint-а.</summary>
        public event Action<Viewpoint> ShowFirstVP;

        /// <summary> Событие возникает при прерывании анимации.</summary>
        public event EventHandler AnimationBreak;

        /// <summary> Событие возникает при запуске анимации.</summary>
        public event EventHandler AnimationStarted;

        /// <summary> Событие возникает по окончании анимации.</summary>
        public event EventHandler AnimationEnded;

        /// <summary> Событие возникает, когда начинается показ видовой точки.</summary>
        public event Action<Viewpoint> ViewpointReached;

        /// <summary> Событие возникает, когда заканчивается показ видовой точки.</summary>
        public event Action<Viewpoint> ViewpointShowEnd;

        /// <summary> Если передать true, то видовая точка, с которой начинается анимация является видовая точка левого глаза. </summary>
        public bool LeftEye
        {
            get { return leftEye; }
            set { leftEye = value; }
        }

        /// <summary> Если передать true, то анимация показа видовых точек повторяется по кругу до ручного останова.</summary>
        public bool Loop { get; set; }

        /// <summary> Длительность показа отдельно взятой видовой точки. </summary>
        public int ViewpointStopDuration { get; set; }

        /// <summary> Длительность интерполяции положения камеры между видовыми точками. </summary>
        public int ViewpointsSequenceDuration { get; set; }

        /// <summary>
        /// Признак того, что Viewpoint-ы для демонстрации будеут появляться в случайном порядке.
        /// </summary>
        public bool ShowRandomViewpoint { get; set; }

        /// <summary> Контроллер качества графики. Хранит и обрабатывает сохранённые веткой основного потока состояния. </summary>
        public IViewpointsAnimatorQualityController QualityController { get; set; }

        /// <summary> Контроллер рисования в окне. Обеспечивает отрисовку сцены, с учётом состояния стереопары в том числе.</summary>
        public IViewpointsAnimatorDrawController DrawController { get; set; }

        /// <summary> Контроллер задержек видовых точек по времени. Хранит и обрабатывает сохранённые веткой основного потока состояния.</summary>
        public IViewpointsAnimatorTimeController TimeController { get; set; }

        /// <summary> Свойство возвращает true, если анимация запущена.</summary>
        public bool IsAnimationStarted { get; private set; }

        #endregion

        /// <summary>
        /// Indices already returned by RandomNumber in the current round, so that random play does
        /// not repeat a viewpoint until every index has been drawn.
        /// </summary>
        private readonly List<int> random = new List<int>();

        /// <summary>
        /// Divisor in CalculateFamesCount that turns the combined distance and pan measure of a
        /// move into a share of the requested duration.
        /// </summary>
        private const double dKadrov = 290;

        /// <summary>
        /// Viewpoints being played; set by LoadViewpoints and set to null by BreakAnimation, which
        /// is why the play loops recheck it for null after each step.
        /// </summary>
        private Viewpoint[] vps;
        /// <summary>
        /// Soft stop set by EndAnimation: the frame loops and play loops exit, but the closing
        /// glide still runs, and this flag is cleared just before that glide.
        /// </summary>
        private bool breakAnimation;
        /// <summary>
        /// Current interpolated camera state (coord, tilt, pan, angleOfView, offset); read by
        /// SetCamera on every frame and copied into a fresh Viewpoint whenever a move must start
        /// from wherever the camera stopped.
        /// </summary>
        private Point3D coord;
        private float tilt;
        private float pan;
        private float angleOfView;
        private float offset;
        /// <summary>
        /// Target index for a pending jump, and the flag that requests it; the Goto methods set
        /// both, and the frame loops break when needGoTo is true.
        /// </summary>
        private int goToVpNum;
        private bool needGoTo;
        /// <summary>
        /// Index in vps of the viewpoint the play loop is heading for (viewpoint2), or the one that
        /// comes next while a viewpoint is being shown.
        /// </summary>
        private int nextVp;
        /// <summary>
        /// Hard stop set by BreakAnimation; unlike breakAnimation, it skips the closing glide, and
        /// in the Begin overloads with parameters it also suppresses AnimationEnded.
        /// </summary>
        private bool ifAnimationBreak;
        /// <summary>
        /// True only while Show is holding a viewpoint; GotoPrevViewpoint uses it to tell whether
        /// nextVp already points one step past the shown viewpoint.
        /// </summary>
        private bool onShowVP;
        private readonly ICameraForUpdateProvider provider;
        private bool leftEye;
        /// <summary>
        /// Counts frames in AnimateViewpointsSequence so that Application.DoEvents runs on every
        /// fifth frame.
        /// </summary>
        private int appProcessDelay;

        /// <summary> Создаёт сборщика видовых точек.</summary>
        public ViewpointsAnimator(ICameraForUpdateProvider provider)
        {
            // Defaults are in the same units that TimeController takes in StartViewpointsSequence;
            // Loop and ShowRandomViewpoint stay false.
            LeftEye = true;
            ViewpointStopDuration = 100;
            ViewpointsSequenceDuration = 200;
            this.provider = provider;
        }

        /// <summary>
        /// Делает подготовку к анимации
        /// </summary>
        /// <param name="viewpoints">Коллекция видовых точек.</param>
        public void LoadViewpoints(Viewpoint[] viewpoints)
        {
            // An empty array is rejected too, because its length is not 1; a single viewpoint is
            // accepted only if it has a target, which suits BeginAnimationViewpointWithTarget.
            if (viewpoints == null)
                throw new ArgumentNullException("viewpoints");
            if (viewpoints.Length < 2)
                if (viewpoints.Length != 1 || !viewpoints[0].HasTarget)
                    throw new ArgumentOutOfRangeException("viewpoints", "viewpoints count must be at least 2");
            // The caller's array is kept by reference, not copied.
            vps = viewpoints;
        }

        /// <summary>Выполняет воспроизведение анимации видовых точек для предпросмотра.</summary>
        public void BeginAnimationForVideoPreview()
        {
            // Сейчас аминация для видео и для предпросмотра одинаковы. Если будут различия - возможно потребуется добавить параметр в функцию.
            BeginAnimation();
        }

        /// <summary>Выполняет воспроизведение анимации видовых точек для формирования локальной копии видео.</summary>
        public void BeginAnimationForVideo()
        {
            // Сейчас аминация для видео и для предпросмотра одинаковы. Если будут различия - возможно потребуется добавить параметр в функцию.
            BeginAnimation();
        }

        /// <summary> Выполняет воспроизведение анимации видовых точек. </summary>
        public void BeginAnimation()
        {
            // With a single targeted viewpoint this returns without raising AnimationStarted or
            // AnimationEnded.
            if (vps.Length < 2)
                return;

            ifAnimationBreak = false;
            IsAnimationStarted = true;
            if (AnimationStarted != null) AnimationStarted(this, EventArgs.Empty);

            // Starts with the segment from vps[0] to vps[1]; nextVp always holds the index of
            // viewpoint2.
            Viewpoint viewpoint1 = vps[0];
            Viewpoint viewpoint2 = vps[1];
            nextVp = 1;

            // Captures the user's global wall-hiding flags so they can be restored after each
            // viewpoint that carries its own hiding settings.
            bool HideWallTogetherWithAssociatedMuralsIn3DView = PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
            bool HideWallTogetherWithAssociatedObjectsIn3DView = PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;

            // Each pass shows viewpoint1, then moves to viewpoint2 (or to a jump target), then
            // advances the pair by one index.
            do
            {
                if (!needGoTo)
                {
                    try
                    {
                        // The viewpoint's own hiding flags stay in force only while it is shown;
                        // they are restored right after Show.
                        if (!viewpoint1.UseGlobalHidingObjectsSettings)
                        {
                            PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = viewpoint1.HideMuralsWithWall;
                            PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = viewpoint1.HideObjectsWithWall;
                        }


                        // Raised before every Show in this loop, not only before the first one.
                        if (ShowFirstVP != null) ShowFirstVP(viewpoint1);

                        Show(viewpoint1);


                        if (!viewpoint1.UseGlobalHidingObjectsSettings)
                        {
                            PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = HideWallTogetherWithAssociatedMuralsIn3DView;
                            PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = HideWallTogetherWithAssociatedObjectsIn3DView;
                        }

                        // When heading for vps[1] (so viewpoint1 is vps[0] in sequential play) and
                        // the shown viewpoint has a target, the camera circles to its
                        // OppositeViewpoint on an accelerating arc and returns on a plain eased
                        // arc; later targets are circled by the three-argument
                        // AnimateViewpointsSequence when they are reached.
                        if (nextVp == 1 && viewpoint1.HasTarget)
                        {
                            AnimateViewpointsSequence(viewpoint1, viewpoint1.OppositeViewpoint, ViewpointsSequenceDuration,
                                                      Trajectory.Arc, true);
                            AnimateViewpointsSequence(viewpoint1.OppositeViewpoint, viewpoint1, ViewpointsSequenceDuration,
                                                         Trajectory.Arc, false);
                        }
                    }
                    catch (NullReferenceException)
                    {
                        // A NullReferenceException during the show phase is turned into a soft
                        // stop; because ifAnimationBreak stays false, the closing glide to the
                        // last viewpoint still runs.
                        EndAnimation();
                        break;
                    }

                }
                if (needGoTo)
                {
                    // Loops because the jump move itself breaks when needGoTo is set again during
                    // it, so a chain of key presses ends at the latest requested viewpoint.
                    while (needGoTo)
                    {
                        needGoTo = false;
                        // если перед остановкой анимации поступила команда показать конкретную видовую точку переходим к ней 
                        // смотри обработку хоткеев (backStep, forwardStep)
                        nextVp = goToVpNum;
                        // The move starts from the live camera state, not from a stored viewpoint,
                        // since the jump can interrupt a transition midway.
                        viewpoint1 = new Viewpoint(string.Empty)
                            {
                                Location = new Point3D(coord[0], coord[1], coord[2]),
                                Pan = pan,
                                Tilt = tilt,
                                AngleOfView = angleOfView,
                                Offset = offset
                            };
                        viewpoint2 = vps[nextVp];
                        // A duration of -1 makes CalculateFamesCount return 1, so the jump takes a
                        // single frame-count unit on a straight line.
                        AnimateViewpointsSequence(viewpoint1, viewpoint2, -1, Trajectory.Line, true);
                    }
                }
                else
                {
                    // The destination's own hiding flags apply during the approach and its orbit,
                    // and are restored afterwards.
                    if (!viewpoint2.UseGlobalHidingObjectsSettings)
                    {
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = viewpoint2.HideMuralsWithWall;
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = viewpoint2.HideObjectsWithWall;
                    }

                    if (BeforeReachingVP != null)
                        BeforeReachingVP(viewpoint1, viewpoint2);

                    // The three-argument overload also circles viewpoint2 if it has a target.
                    AnimateViewpointsSequence(viewpoint1, viewpoint2, ViewpointsSequenceDuration);

                    if (AfterReachingVP != null)
                        AfterReachingVP(viewpoint1, viewpoint2);

                    if (!viewpoint2.UseGlobalHidingObjectsSettings)
                    {
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = HideWallTogetherWithAssociatedMuralsIn3DView;
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = HideWallTogetherWithAssociatedObjectsIn3DView;
                    }
                }

                // In random mode the next index is drawn without repeats within a round; otherwise
                // it goes up by one and wraps to 0 at the end.
                if (ShowRandomViewpoint)
                {
                    nextVp = RandomNumber(vps.Length);
                }
                else
                {
                    nextVp += 1;
                }

                // vps can become null during DoEvents inside the moves (BreakAnimation), so it is
                // checked before use and the loop is left when it is gone.
                if (vps != null && nextVp == vps.Length)
                    nextVp = 0;

                if (vps == null)
                    break;

                // After a jump, viewpoint2 is the jump target, so play continues from there.
                viewpoint1 = viewpoint2;
                viewpoint2 = vps[nextVp];
            } while (!breakAnimation && !ifAnimationBreak && (Loop || !Loop && nextVp != 0));
            if (!ifAnimationBreak)
            {
                // Closing glide, skipped on a hard break: from the live camera state to the last
                // viewpoint, on a straight line.
                viewpoint1 = new Viewpoint(string.Empty)
                    {
                        Location = new Point3D(coord[0], coord[1], coord[2]),
                        Pan = pan,
                        Tilt = tilt,
                        AngleOfView = angleOfView,
                        Offset = offset
                    };
                // Cleared first, otherwise the closing glide would stop after its first frame.
                breakAnimation = false;
                // Uses a tenth of the sequence duration, e.g. 200 becomes 20.
                AnimateViewpointsSequence(viewpoint1, vps[vps.Length - 1], ViewpointsSequenceDuration / 10, Trajectory.Line);
            }

            // AnimationEnded is raised here even after BreakAnimation, unlike in the two overloads
            // below.
            IsAnimationStarted = false;
            if (AnimationEnded != null) AnimationEnded(this, EventArgs.Empty);
        }

        /// <summary>
        /// Выполняет анимцию определённой точки.
        /// </summary>
        /// <param name="startViewpoint">Начало отрезка анимации (Animator находится в точке</param>
        /// <param name="homeViewpoint">Конец отрезка анимации</param>
        public void BeginAnimation(Viewpoint startViewpoint, Viewpoint homeViewpoint)
        {
            ifAnimationBreak = false;
            IsAnimationStarted = true;
            if (AnimationStarted != null) AnimationStarted(this, EventArgs.Empty);
            // Without loaded viewpoints, the Started and Ended events fire back to back and
            // nothing moves.
            if (vps == null || vps.Length == 0)
            {
                IsAnimationStarted = false;
                if (!ifAnimationBreak && AnimationEnded != null)
                    AnimationEnded(this, EventArgs.Empty);
                return;
            }

            Viewpoint viewpoint1 = startViewpoint;
            Viewpoint viewpoint2 = vps[0];

            // Same capture and restore of the global hiding flags as in BeginAnimation, applied
            // here first to the approach to vps[0].
            bool HideWallTogetherWithAssociatedMuralsIn3DView = PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
            bool HideWallTogetherWithAssociatedObjectsIn3DView = PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;

            if (!viewpoint2.UseGlobalHidingObjectsSettings)
            {
                PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = viewpoint2.HideMuralsWithWall;
                PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = viewpoint2.HideObjectsWithWall;
            }

            // Glides from the caller's start position to vps[0] with a tenth of the duration; if
            // vps[0] has a target, it is also circled.
            AnimateViewpointsSequence(viewpoint1, viewpoint2, ViewpointsSequenceDuration / 10);

            if (!viewpoint2.UseGlobalHidingObjectsSettings)
            {
                PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = HideWallTogetherWithAssociatedMuralsIn3DView;
                PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = HideWallTogetherWithAssociatedObjectsIn3DView;
            }

            // BreakAnimation during the approach nulls vps; AnimationEnded is still raised on this
            // path.
            if (vps == null)
            {
                if (AnimationEnded != null)
                    AnimationEnded(this, EventArgs.Empty);
                return;
            }
            // From here on it plays like BeginAnimation, starting with vps[0] shown and vps[1] as
            // the next target.
            viewpoint1 = vps[0];
            nextVp = 1;
            viewpoint2 = vps[1];
            do
            {
                // vps is rechecked here because a break can arrive during the DoEvents pumping at
                // the end of the previous pass.
                if (vps == null)
                {
                    break;
                }

                if (!needGoTo)
                {
                    if (!viewpoint1.UseGlobalHidingObjectsSettings)
                    {
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = viewpoint1.HideMuralsWithWall;
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = viewpoint1.HideObjectsWithWall;
                    }


                    if (ShowFirstVP != null) ShowFirstVP(viewpoint1);

                    Show(viewpoint1);

                    if (!viewpoint1.UseGlobalHidingObjectsSettings)
                    {
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = HideWallTogetherWithAssociatedMuralsIn3DView;
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = HideWallTogetherWithAssociatedObjectsIn3DView;
                    }
                }
                if (needGoTo)
                {
                    while (needGoTo)
                    {
                        needGoTo = false;
                        // если перед остановкой анимации поступила команда показать конкретную видовую точку переходим к ней 
                        // смотри обработку хоткеев (backStep, forwardStep)
                        nextVp = this.goToVpNum;
                        // Keeps the viewpoint being left, so that AfterReachingVP reports the real
                        // origin rather than the synthetic viewpoint built from the camera state.
                        Viewpoint tempViewpoint = viewpoint1;
                        if (BeforeReachingVP != null)
                            BeforeReachingVP(viewpoint1, viewpoint2);
                        viewpoint1 = new Viewpoint(string.Empty)
                            {
                                Location = new Point3D(coord[0], coord[1], coord[2]),
                                Pan = pan,
                                Tilt = tilt,
                                AngleOfView = angleOfView,
                                Offset = offset
                            };
                        viewpoint2 = vps[nextVp];
                        // Same one-unit straight jump as in BeginAnimation; the loop repeats while
                        // new jump requests keep arriving.
                        AnimateViewpointsSequence(viewpoint1, viewpoint2, -1, Trajectory.Line, true);
                        if (!ifAnimationBreak)
                        {
                            if (AfterReachingVP != null)
                                AfterReachingVP(tempViewpoint, viewpoint2);
                        }
                    }
                }
                else
                {
                    if (!viewpoint2.UseGlobalHidingObjectsSettings)
                    {
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = viewpoint2.HideMuralsWithWall;
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = viewpoint2.HideObjectsWithWall;
                    }

                    if (BeforeReachingVP != null)
                        BeforeReachingVP(viewpoint1, viewpoint2);

                    AnimateViewpointsSequence(viewpoint1, viewpoint2, ViewpointsSequenceDuration);

                    // The reaching events after a move are skipped once a hard break has happened.
                    if (!ifAnimationBreak)
                    {
                        if (AfterReachingVP != null)
                            AfterReachingVP(viewpoint1, viewpoint2);
                    }

                    if (!viewpoint2.UseGlobalHidingObjectsSettings)
                    {
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = HideWallTogetherWithAssociatedMuralsIn3DView;
                        PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = HideWallTogetherWithAssociatedObjectsIn3DView;
                    }
                }

                if (vps == null)
                {
                    break;
                }

                if (ShowRandomViewpoint)
                {
                    nextVp = RandomNumber(vps.Length);
                }
                else
                {
                    nextVp += 1;
                }

                if (nextVp == vps.Length)
                    nextVp = 0;

                viewpoint1 = viewpoint2;
                viewpoint2 = vps[nextVp];
                // Checked after the indices advance; raises AnimationBreak with a null sender and
                // leaves the loop.
                if ((breakAnimation || ifAnimationBreak))
                {
                    if (AnimationBreak != null)
                        AnimationBreak(null, EventArgs.Empty);
                    break;
                }
            } while (Loop || !Loop && nextVp != 1);
            // Closing glide from the live camera state back to homeViewpoint, skipped on a hard
            // break.
            if (!ifAnimationBreak)
            {
                viewpoint1 = new Viewpoint(string.Empty)
                    {
                        Location = new Point3D(coord[0], coord[1], coord[2]),
                        Pan = pan,
                        Tilt = tilt,
                        AngleOfView = angleOfView,
                        Offset = offset
                    };
                breakAnimation = false;
                AnimateViewpointsSequence(viewpoint1, homeViewpoint, ViewpointsSequenceDuration / 10, Trajectory.Line);
            }

            IsAnimationStarted = false;
            // AnimationEnded is raised only if the run was not hard-broken.
            if (!ifAnimationBreak)
                if (AnimationEnded != null)
                    AnimationEnded(this, EventArgs.Empty);
        }

        /// <summary>Выполняет воспроизведение анимации видовых точек.</summary>
        /// <param name="startViewpoint">Начало отрезка анимации (Animator находится в точке</param>
        /// <param name="homeViewpoint">Конец отрезка анимации</param>
        public void BeginAnimationViewpointWithTarget(Viewpoint startViewpoint, Viewpoint homeViewpoint)
        {
            ifAnimationBreak = false;
            IsAnimationStarted = true;
            if (AnimationStarted != null) AnimationStarted(this, EventArgs.Empty);
            if (vps == null || vps.Length == 0)
            {
                IsAnimationStarted = false;
                if (!ifAnimationBreak && AnimationEnded != null)
                    AnimationEnded(this, EventArgs.Empty);
                return;
            }

            // Plays vps[0] and its OppositeViewpoint alone; the rest of vps is not visited.
            Viewpoint viewpoint1 = startViewpoint;
            Viewpoint viewpoint2 = vps[0];

            // Straight approach from the caller's start to vps[0] with a tenth of the duration.
            AnimateViewpointsSequence(viewpoint1, viewpoint2, ViewpointsSequenceDuration / 10, Trajectory.Line, true);

            if (vps == null) return;
            viewpoint1 = vps[0];
            nextVp = 1;

            // Each pass is one arc between vps[0] and its opposite viewpoint.
            viewpoint2 = vps[0].OppositeViewpoint;
            do
            {
                // The break is checked before and after BeforeReachingVP and after the arc, so a
                // handler that stops the animation takes effect before the next move.
                if ((breakAnimation || ifAnimationBreak))
                {
                    if (AnimationBreak != null) AnimationBreak(null, EventArgs.Empty);
                    break;
                }

                if (BeforeReachingVP != null)
                    BeforeReachingVP(viewpoint1, viewpoint2);

                if ((breakAnimation || ifAnimationBreak))
                {
                    if (AnimationBreak != null)
                        AnimationBreak(null, EventArgs.Empty);
                    break;
                }

                // vps[0].Loop selects a full revolution (FullArc) over a half arc. The ease only
                // accelerates on the first pass when Loop is off, i.e. when that pass is the only
                // one.
                AnimateViewpointsSequence(viewpoint1, viewpoint2, ViewpointsSequenceDuration, vps[0].Loop ? Trajectory.FullArc : Trajectory.Arc,
                                          !Loop && nextVp == 1);

                if ((breakAnimation || ifAnimationBreak))
                {
                    if (AnimationBreak != null)
                        AnimationBreak(null, EventArgs.Empty);
                    break;
                }


                if (AfterReachingVP != null)
                    AfterReachingVP(viewpoint1, viewpoint2);

                // nextVp only feeds the accelerate flag above, so on later passes it is no longer
                // 1.
                nextVp += 1;
                if (nextVp > vps.Length)
                    nextVp = 0;
                // For a full revolution the start pan is reset relative to the opposite viewpoint
                // so the next lap starts from the same facing; for a half arc the ends are swapped
                // so the camera swings back.
                if (vps[0].Loop)
                {
                    viewpoint1.Pan = viewpoint2.Pan - Math.PI;
                }
                else
                {
                    Viewpoint tempViewpoint = viewpoint1;
                    viewpoint1 = viewpoint2;
                    viewpoint2 = tempViewpoint;
                }

            } while (!CheckAnimationBreak() && Loop);
            if (!ifAnimationBreak)
            {
                viewpoint1 = new Viewpoint(string.Empty)
                    {
                        Location = new Point3D(coord[0], coord[1], coord[2]),
                        Pan = pan,
                        Tilt = tilt,
                        AngleOfView = angleOfView,
                        Offset = offset
                    };
                breakAnimation = false;
                AnimateViewpointsSequence(viewpoint1, homeViewpoint, ViewpointsSequenceDuration / 10, Trajectory.Line, true);
            }
            IsAnimationStarted = false;
            if (!ifAnimationBreak)
                if (AnimationEnded != null)
                    AnimationEnded(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises AnimationBreak with a null sender when either stop flag is set; the loop
        /// condition uses it to end the orbit.
        /// </summary>
        private bool CheckAnimationBreak()
        {
            if (breakAnimation || ifAnimationBreak)
            {
                if (AnimationBreak != null)
                    AnimationBreak(null, EventArgs.Empty);
                return true;
            }
            return false;
        }

        /// <summary>Выполняет плавный переход от одной видовой точки к другой. </summary>
        public void MoveToViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint)
        {
            // Takes one straight move with a tenth of the duration; the Started and Ended events
            // fire even if either viewpoint is null and nothing moves.
            ifAnimationBreak = false;
            IsAnimationStarted = true;
            if (AnimationStarted != null) AnimationStarted(this, EventArgs.Empty);
            if (startViewpoint != null && endViewpoint != null)
                AnimateViewpointsSequence(startViewpoint, endViewpoint, ViewpointsSequenceDuration / 10, Trajectory.Line, true);
            // Leaves the hard-stop flag set after the move; each Begin method clears it again at
            // its start.
            ifAnimationBreak = true;
            IsAnimationStarted = false;
            if (AnimationEnded != null) AnimationEnded(this, EventArgs.Empty);

        }

        /// <summary>
        /// Returns an index in [0, countViewPoints) not yet drawn in this round. The used list is
        /// cleared once it holds countViewPoints entries. For example, with 3 viewpoints the first
        /// three calls return a permutation of 0, 1 and 2.
        /// </summary>
        private int RandomNumber(int countViewPoints)
        {
            if (random.Count >= countViewPoints)
                random.Clear();

            DateTime data = DateTime.Now;
            // A new generator is seeded from the low 32 bits of the current tick count on each
            // call.
            Random random1 = new Random((Int32)data.Ticks);
            int number = 0;
            int loop = 0;
            // Draws up to 10000 times looking for an unused index; if none is found, it returns
            // the last draw, which is already in the list.
            do
            {
                number = random1.Next(0, countViewPoints);
                if (!random.Contains(number))
                {
                    random.Add(number);
                    return number;
                }
                loop++;
            }
            while (loop < 10000);
            return number;
        }

        /// <summary> Выполняет остановку анимации видовых точек. </summary>
        public void EndAnimation()
        {
            // Only sets the soft-stop flag; the running loop notices it at its next frame check.
            breakAnimation = true;
        }

        /// <summary> Останавливает анимацию и переходит к следующей видовой </summary>
        public void GotoViewpoint(int number)
        {
            // The number is used as an index into vps as given; the running frame loop breaks on
            // needGoTo and the play loop then moves there.
            goToVpNum = number;
            needGoTo = true;
        }

        /// <summary> Останавливает анимацию и переходит к следующей видовой </summary>
        public void GotoNextViewpoint()
        {
            if (vps == null)
                return;
            // nextVp is the viewpoint being approached, or the one after the viewpoint being
            // shown, so this skips ahead to it.
            goToVpNum = nextVp;
            needGoTo = true;
        }

        /// <summary>
        /// Manual stepping: shows vps[0] for ViewpointStopDuration, without any transition.
        /// </summary>
        public void SetFirstViewpoint()
        {
            if (vps == null || vps.Length == 0)
            {
                if (AnimationEnded != null) AnimationEnded(this, EventArgs.Empty);
                return;
            }
            nextVp = 0;
            Show(vps[nextVp]);
        }

        /// <summary>
        /// Shows the next viewpoint (random or sequential) for the stop duration, with no move
        /// between them; without Loop, wrapping to 0 raises AnimationEnded instead of showing
        /// vps[0].
        /// </summary>
        public void SetNextViewpoint()
        {
            if (vps == null || vps.Length == 0)
            {
                if (AnimationEnded != null) AnimationEnded(this, EventArgs.Empty);
                return;
            }
            if (ShowRandomViewpoint)
            {
                nextVp = RandomNumber(vps.Length);
            }
            else
            {
                nextVp += 1;
            }

            if (nextVp == vps.Length)
                nextVp = 0;
            // Shares nextVp with the play loops, so stepping continues from where an animation
            // left off.
            if (!Loop && nextVp == 0)
            {
                if (AnimationEnded != null) AnimationEnded(this, EventArgs.Empty);
                return;
            }
            Show(vps[nextVp]);
        }

        /// <summary>
        /// Steps back one index and stops at 0 instead of wrapping; it raises AnimationEnded when
        /// nothing is loaded.
        /// </summary>
        public void SetPreviousViewpoint()
        {
            if (vps == null)
            {
                if (AnimationEnded != null) AnimationEnded(this, EventArgs.Empty);
                return;
            }
            nextVp -= 1;
            if (nextVp < 0) nextVp = 0;

            Show(vps[nextVp]);
        }

        /// <summary> Останавливает анимацию и переходит к предыдушей видовой </summary>
        public void GotoPrevViewpoint()
        {
            if (vps == null)
                return;
            // During a transition, nextVp - 1 is the viewpoint just left; during Show, nextVp is
            // already one past the shown viewpoint, hence the extra step back. Example with 3
            // viewpoints, showing vps[2] and nextVp 0: -1, then -2, plus 3 gives 1.
            goToVpNum = nextVp - 1;
            if (onShowVP)
                goToVpNum--;
            if (goToVpNum < 0)
                goToVpNum += vps.Length;
            needGoTo = true;
        }

        /// <summary>
        /// Hard stop: the frame loops break on ifAnimationBreak, and the play loops see vps null
        /// and leave; LoadViewpoints is needed again before the next run.
        /// </summary>
        public void BreakAnimation()
        {
            ifAnimationBreak = true;
            IsAnimationStarted = false;
            vps = null;
        }

        /// <summary> Показывает видовую точку. </summary>
        private void Show(Viewpoint viewpoint)
        {
            // Raises ViewpointReached and, if a quality controller is set, tells it that a still
            // display begins.
            onShowVP = true;
            if (ViewpointReached != null) ViewpointReached(viewpoint);

            if (QualityController != null) QualityController.StartViewpointShowing();

            // A zero ratio between the viewpoint and itself loads its exact position, angles, view
            // angle and offset into the camera state fields.
            AnimateLine(viewpoint, viewpoint, 0);
            TimeController.StartViewpointsSequence(ViewpointStopDuration);
            bool ready = false;
            while (ready == false)
            {
                TimeController.StartFrame();

                SetCamera();

                // The frame number is the sequence part scaled to ViewpointStopDuration;
                // AnimateFrame uses it only to decide when to pump messages.
                int frame = (int)Math.Round(TimeController.GetViewpointsSequencePart() * ViewpointStopDuration, 0);

                AnimateFrame(frame);

                // Breaks after drawing, so the frame in progress is still shown; ViewpointShowEnd
                // is raised even then.
                if (ifAnimationBreak || needGoTo || breakAnimation)
                    break;

                TimeController.EndFrame();


                ready = TimeController.IsViewpointsSequenceCompletelyAnimated();
            }

            onShowVP = false;
            if (ViewpointShowEnd != null) ViewpointShowEnd(viewpoint);
        }

        /// <summary>
        /// Moves in a straight line to end; if end has a target, the camera then circles to end's
        /// opposite viewpoint with acceleration and eases back.
        /// </summary>
        private void AnimateViewpointsSequence(Viewpoint start, Viewpoint end, int frameDuration)
        {
            AnimateViewpointsSequence(start, end, frameDuration, Trajectory.Line, true);
            if (end.HasTarget)
            {
                AnimateViewpointsSequence(end, end.OppositeViewpoint, ViewpointsSequenceDuration, Trajectory.Arc, true);
                AnimateViewpointsSequence(end.OppositeViewpoint, end, ViewpointsSequenceDuration, Trajectory.Arc, false);
            }
        }

        /// <summary>
        /// Frame count grows with distance and pan change. Example: duration 200, distance 1000 and
        /// a pan change of π/2 (90°) give 200 × (100 + 90) / 290 = 131. Any result below 10 becomes
        /// 10.
        /// </summary>
        public static int CalculateFamesCount(Viewpoint start, Viewpoint end, int frameDuration)
        {
            // Negative durations request a single-unit move, as used by the jump paths.
            if (frameDuration < 0)
                return 1;

            double distPerm = start.Location.Distance(end.Location);
            // The raw difference of the Pan values, in degrees.
            double anglePerm = Math.Abs((start.Pan - end.Pan) * 180 / Math.PI);
            int framesCount = (int)(frameDuration * ((distPerm / 10 + anglePerm) / dKadrov));
            if (framesCount < 10)
                framesCount = 10;
            return framesCount;
        }

        /// <summary>
        /// Runs one timed transition: each frame maps elapsed time to a ratio, positions the
        /// camera, draws, and stops when TimeController reports the sequence complete or a stop or
        /// jump flag is set.
        /// </summary>
        private void AnimateViewpointsSequence(Viewpoint start, Viewpoint end, int frameDuration, Trajectory trajectory = Trajectory.Line, bool accelerate = true)
        {
            // A zero sequence duration disables every transition, including jumps and the closing
            // glide.
            if (ViewpointsSequenceDuration == 0)
                return;
            int framesCount = CalculateFamesCount(start, end, frameDuration);

            if (QualityController != null) 
                QualityController.StartViewpointsSequence();

            bool ready = false;
            TimeController.StartViewpointsSequence(framesCount);
            // Counts frames for the DoEvents pump below, starting fresh for each transition.
            appProcessDelay = 0;
            bool inverted = false;
            while (ready == false)
            {
                TimeController.StartFrame();

                float frame = TimeController.GetViewpointsSequencePart();
                // A full revolution is done as two half arcs: past the halfway point, start and
                // end swap, the start pan is wrapped below 2π, the end pan is set half a turn
                // ahead, and the time part is rescaled so that each half runs from 0 to 1.
                if (trajectory == Trajectory.FullArc)
                {
                    if (!inverted)
                        if (frame > 0.5)
                        {
                            inverted = true;
                            Viewpoint temp = end;
                            end = start;
                            start = temp;
                            if (start.Pan >= 2 * Math.PI)
                                start.Pan -= 2 * Math.PI;
                            end.Pan = start.Pan + Math.PI;
                        }
                    if (inverted)
                        frame = (frame - 0.5f) * 2;
                    else
                        frame *= 2;
                }
                // Full revolutions use the raw time ratio; other trajectories are eased by
                // GetSoftFrame.
                float FrameSoft = (trajectory == Trajectory.FullArc) ? frame : GetSoftFrame(frame, accelerate);


                Animate(start, end, FrameSoft, trajectory);

                SetCamera();

                // Pumps the message queue every fifth frame so that key and button handlers can
                // set the stop and jump flags during the loop.
                appProcessDelay++;
                if (appProcessDelay >= 5)
                {
                    appProcessDelay = 0;
                    Application.DoEvents();
                }

                // Rounded frame index; AnimateFrame pumps messages when it is a multiple of 25.
                int frameNumber = (int)Math.Round(frame * framesCount, 0);
                AnimateFrame(frameNumber);

                // Break check comes after the frame is drawn and before EndFrame, so
                // TimeController does not close a frame for an aborted sequence.
                if (breakAnimation || needGoTo || ifAnimationBreak)
                    break;

                TimeController.EndFrame();
                ready = TimeController.IsViewpointsSequenceCompletelyAnimated();
            }
        }

        /// <summary>
        /// Draws the current camera and pumps messages on frames whose number is a multiple of 25,
        /// including frame 0.
        /// </summary>
        private void AnimateFrame(int frameNumber)
        {
            DrawController.Draw();

            if (frameNumber % 25 == 0)
                Application.DoEvents();
        }

        /// <summary>
        /// Both Arc and FullArc use the same circular path; any other value falls back to a
        /// straight line.
        /// </summary>
        private void Animate(Viewpoint frame1, Viewpoint frame2, float morphRatio, Trajectory trajectory)
        {
            switch (trajectory)
            {
                case Trajectory.Line:
                    AnimateLine(frame1, frame2, morphRatio);
                    break;
                case Trajectory.Arc:
                case Trajectory.FullArc:
                    AnimateArc(frame1, frame2, morphRatio);
                    break;
                default:
                    AnimateLine(frame1, frame2, morphRatio);
                    break;
            }
        }

        /// <summary>
        /// Interpolates everything linearly first, then replaces X and Y with a point on the circle
        /// through frame1, frame2 and a helper point a, so Z, angles, view angle and offset change
        /// linearly while the path bends.
        /// </summary>
        private void AnimateArc(Viewpoint frame1, Viewpoint frame2, float morphRatio)
        {
            AnimateLine(frame1, frame2, morphRatio);
            // The arc math works in a plane with Y negated; each Y read below is flipped, and the
            // result is flipped back when it is written.
            Vector2D vec = new Vector2D(frame1.TargetDirection.X, -frame1.TargetDirection.Y);

            // Radius for the helper point: at least 800. If the target lies within 1 unit of the
            // line between the two locations, the distance from frame1 to the target is used;
            // otherwise the line-to-target distance plus 300.
            double R1 = 800;
            Point2D p1 = frame1.Location.ToPointXY();
            Point2D p0 = frame1.TargetLocation.ToPointXY();
            double dist = ((StreightLine2D)new Segment2D(p1, frame2.Location.ToPointXY())).Distance(p0);
            if (Math.Abs(dist) < 1)
                dist = p1.Distance(p0);
            else
                dist += 300;
            R1 = Math.Max(R1, dist);
            // Helper point a sits R1 beyond frame1's target along frame1's target direction; it
            // fixes the bulge side and the curvature of the arc.
            Vector2D a = new Vector2D(frame1.TargetLocation.X + R1 * vec.X, -frame1.TargetLocation.Y + R1 * vec.Y);

            // Slopes of the perpendiculars to the chords frame1–a and frame2–a (negative
            // reciprocals of the chord slopes).
            double k1 = -(frame1.X - a.X) / (-frame1.Y - a.Y);
            double k2 = -(frame2.X - a.X) / (-frame2.Y - a.Y);

            // Midpoints of the two chords; each perpendicular bisector passes through its
            // midpoint.
            double x11 = (frame1.X + a.X) / 2;
            double y11 = (-frame1.Y + a.Y) / 2;
            double x21 = (frame2.X + a.X) / 2;
            double y21 = (-frame2.Y + a.Y) / 2;

            // Intersection of the two perpendicular bisectors, i.e. the centre (x1, y1) of the
            // circle through frame1, frame2 and a.
            double x1 = (-k2 * x21 + y21 + k1 * x11 - y11) / (k1 - k2);
            double y1 = k1 * (x1 - x11) + y11;

            double zOrt = -(frame1.X - x1);

            // Polar angles of frame1, frame2 and a around the centre, measured against
            // Vector2D.OrtX; a.Y is used as is because a is already in the flipped plane.
            double angle1 = Math.Atan2(zOrt * Vector2D.OrtX.Y + (-frame1.Y - y1) * Vector2D.OrtX.X, ((frame1.X - x1) * Vector2D.OrtX.X + (-frame1.Y - y1) * Vector2D.OrtX.Y));
            double angle2 = Math.Atan2(-(frame2.X - x1) * Vector2D.OrtX.Y + (-frame2.Y - y1) * Vector2D.OrtX.X, ((frame2.X - x1) * Vector2D.OrtX.X + (-frame2.Y - y1) * Vector2D.OrtX.Y));
            double angleA = Math.Atan2(-(a.X - x1) * Vector2D.OrtX.Y + (a.Y - y1) * Vector2D.OrtX.X, ((a.X - x1) * Vector2D.OrtX.X + (a.Y - y1) * Vector2D.OrtX.Y));

            // Moves negative angles into 0..2π so that the comparisons below work on one range.
            angle1 = (angle1 < 0) ? 2f * Math.PI + angle1 : angle1;
            angle2 = (angle2 < 0) ? 2f * Math.PI + angle2 : angle2;
            angleA = (angleA < 0) ? 2f * Math.PI + angleA : angleA;

            // Angles are normalised to 0..2π. One end is then shifted by a full turn so the sweep
            // from angle1 to angle2 passes through angleA, the direction of a. The camera goes round
            // the side that point a lies on.
            if (angle1 < angle2)
            {
                if ((angleA < angle1) || (angleA > angle2))
                    angle2 -= 2f * Math.PI;
            }
            else
            {
                if (angle2 < angle1)
                {
                    if ((angleA < angle2) || (angleA > angle1))
                        angle1 -= 2f * Math.PI;
                }
            }

            // Linear sweep in angle, so the camera covers equal arc lengths for equal changes of
            // the morph ratio.
            double angle = angle1 + (angle2 - angle1) * morphRatio;

            // Radius is the distance from the centre to frame1.
            double zd = new Vector2D(frame1.X - x1, -frame1.Y - y1).Length();
            coord[0] = (float)(x1 + zd * Math.Cos(angle));
            coord[1] = -(float)(y1 + zd * Math.Sin(angle));
        }

        /// <summary>
        /// Straight-line interpolation of every camera component by morphRatio (0 gives frame1, 1
        /// gives frame2), written into the shared camera state fields.
        /// </summary>
        private void AnimateLine(Viewpoint frame1, Viewpoint frame2, float morphRatio)
        {
            // X, Y, Z
            coord[0] = (float)(frame1.X + (frame2.X - frame1.X) * morphRatio);
            coord[1] = (float)(frame1.Y + (frame2.Y - frame1.Y) * morphRatio);
            coord[2] = (float)(frame1.Z + (frame2.Z - frame1.Z) * morphRatio);

            // Tilt
            float tilt1 = (float)frame1.Tilt;
            float tilt2 = (float)frame2.Tilt;

            // Takes the short way round: if the gap exceeds π, the target is moved by a full turn.
            // Example: from 0.1 to 6.2, the target becomes about -0.083, a turn of -0.18 instead
            // of +6.1.
            if ((tilt2 - tilt1) > Math.PI)
                tilt2 -= (float)(2 * Math.PI);
            else if ((tilt2 - tilt1) < -Math.PI)
                tilt2 += (float)(2 * Math.PI);

            this.tilt = tilt1 + (tilt2 - tilt1) * morphRatio;

            float pan1 = (float)frame1.Pan;
            float pan2 = (float)frame2.Pan;


            if ((pan2 - pan1) > Math.PI)
                pan2 -= (float)(2 * Math.PI);
            else if ((pan2 - pan1) < -Math.PI)
                pan2 += (float)(2 * Math.PI);

            this.pan = pan1 + (pan2 - pan1) * morphRatio;

            // AngleOfView
            angleOfView = (float)(frame1.AngleOfView + (frame2.AngleOfView - frame1.AngleOfView) * morphRatio);
            // View angle and offset are plain linear blends with no wrapping.
            offset = (float)(frame1.Offset + (frame2.Offset - frame1.Offset) * morphRatio);
        }

        private void SetCamera()
        {
            // NOTE: since we need save some other settings we clone camera, chaning it and then assign it to the existing one.
            // Direct assigning does not work here because AngleOfView setter invokes ApplyPerspective method and it does not work in this case
            Camera cameraClone = provider.Camera.Clone();
            // All five state fields go into the clone together, so the live camera changes in a
            // single Assign per frame.
            cameraClone.Offset = offset;
            cameraClone.AngleOfView = angleOfView;
            cameraClone.Tilt = tilt;
            cameraClone.Pan = pan;
            cameraClone.Location = new Point3D(coord[0], coord[1], coord[2]);

            provider.Camera.Assign(cameraClone);
        }

        /// <summary>
        /// Maps a time fraction 0..1 to an eased ratio 0..1 by half a sine wave: slow at both ends,
        /// 0.5 at the midpoint.
        /// </summary>
        private static float GetSoftFrame(float timeFramePart, bool accelerate = true)
        {
            double retval;
            if (accelerate)
            {
                // (t × 2 − 1) × π/2 runs from −π/2 to π/2, so the sine runs from −1 to 1, and the
                // next line rescales it to 0..1.
                retval = Math.Sin((timeFramePart * 2 - 1) * Math.PI / 2);
                retval = (retval + 1) / 2;
                // Cubing keeps the ends at 0 and 1 but delays the motion: t = 0.5 gives 0.125, t =
                // 0.25 gives about 0.003, so the move starts slowly and finishes fast.
                retval *= retval * retval;
            }
            else
            {
                retval = Math.Sin((timeFramePart * 2 - 1) * Math.PI / 2);
                retval = (retval + 1) / 2;
            }
            return (float)retval;
        }

        /// <summary>
        /// Supplies the live camera that SetCamera clones and assigns to on every frame.
        /// </summary>
        public interface ICameraForUpdateProvider
        {
            Camera Camera { get; }
        }
    }
}
