/*
 * Defines the contract for a mental ray render service. A scene is loaded from a memory-mapped
 * file, then edited by item id or cleared with FlushScene. Video takes BeginVideoRendering,
 * repeated RenderNextVideoFrame calls, and EndVideoRendering to flush the remaining frames.
 */
using GalmeRel;

namespace ValvaLix.Renderers
{
	public interface IMentalRayRenderer
	{
		// gets scene data from memory mapped file and renders it using the settings
		void ReceiveScene(string memoryMappedFileName);

		void StartRendering(string filename, string filetype, string datatype);

		// removes all the scene data from the renderer
		void FlushScene();

		// processes small schene change
		void ModifyScene(int itemId, byte[] itemData);

		// tries to stop the rendering thread in all the sessions
		void AbortRendering();

		// tries to echo client using the given named pipe
		void Echo(string filename);

		// request everything for encoding
		void BeginVideoRendering();

		// force ffmpeg to flush all the remaining frames
		void EndVideoRendering();

		// request rendering of the frame with multi-frame mental ray 3.12.2
		void RenderNextVideoFrame(string filename, string filetype, string datatype);

		// starts rendering of a single preview
		void StartRenderingObjectPreview(string filename, string filetype, string datatype);

		// modifies rendering settings
		void ModifySettings(string dataPath);
	}
}
