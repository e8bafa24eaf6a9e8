/*
 * Defines the contract for an iRay render service, with the types it returns. Scene data arrives
 * by memory-mapped file name through ReceiveScene. Small edits arrive by item id through
 * ModifyScene, and FlushScene clears everything. Frames start with StartRenderingNextFrame, which
 * returns at once while results go to the client.
 */
using GalmeRel;

namespace ValvaLix.Renderers
{
    /// <summary>
    /// Reasons a CUDA device check can fail; None is zero, so a default value means no problem.
    /// </summary>
    public enum CudaDeviceProblem
    {
		None = 0,
        NoCudaDevice,   // there is no suitable CUDA device in system (or no devices at all)
        NoNvCudaDll,    // nvcuda.dll is absent from the system
        UnknownError
    }

    public interface IIrayRenderer
	{
        // checks CUDA device availability
        CudaDeviceCheckResult CheckCudaDevice();

		// load iRay
		void LoadNeuray();

		// changes the way iRay should math scene with artificial lighting
		void MakeApertureScience(int pathLength, float diffuse);

		// gets scene data from memory mapped file and renders it for a number of iterations
		void ReceiveScene(string memoryMappedFileName);

        // Starts rendering - doesn't block.
        // Asynchronous, sends results to client.
		void StartRenderingNextFrame(string mmFilename, int samples);

		// removes all the scene data from the iRay
        void FlushScene();

		// processes small schene change
		void ModifyScene(int itemId, byte[] itemData);

		// tries to stop iRay rendering thread
		void AbortRendering();

		// saves image (canonical, examines or fast render) to disk
		void SaveImage(string filename, string dataMemoryMappedFilename, int x, int y);

		// makes all the lights (geometric, iRay built-in/natural) appear as black balls (for session previews in one-renderer settings)
		void SetLightsVisibility(bool visible);

		void EnableCeilingLight(bool enable);

		void Echo(string filename);

		/// <summary>
		/// Takes pixel coordinates x and y.
		/// </summary>
		PickResponse Pick(int x, int y);
	}

	public struct PickResponse
	{
		public Float3 Point;
		/// <summary>
		/// Point should only be read when Picked is true.
		/// </summary>
		public bool Picked;
	}
}
