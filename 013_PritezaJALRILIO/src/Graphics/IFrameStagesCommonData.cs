namespace Priteza.JALRILIO.Graphics
{
    /// <summary>Data shared by the frame stages of one frame. Filled by the specific render system.</summary>
    public interface IFrameStagesCommonData
    {
    }
}
