// Stand-in for NVIDIA's native VXGI library (GFSDK_VXGI) and the native objects the C++/CLI VXGI
// plug-in (020) uses through pointers: the GI system, its view tracers, the tracing parameter blocks
// and the native new/delete of the plug-in's module. There is no device VXGI can run on here:
// VxgiSystem_new gives no system, and every call on a system reports a failure.
using System;
using System.Runtime.InteropServices;

/// <summary>Native Direct3D 11 immediate context (ID3D11DeviceContext).</summary>
public struct ID3D11DeviceContext
{
}

/// <summary>Native Direct3D 11 shader resource view (ID3D11ShaderResourceView).</summary>
public struct ID3D11ShaderResourceView
{
}

/// <summary>Native GI system of the plug-in, created on a device context.</summary>
public unsafe struct VxgiSystem
{
    public ID3D11DeviceContext* Context;
    public int NumberViewTracers;
}

/// <summary>Native functions of the plug-in's module.</summary>
public static unsafe class Module1
{
    /// <summary>Creates the GI system on the context; null when VXGI can't run on its device, as on this machine.</summary>
    public static VxgiSystem* VxgiSystem_new(ID3D11DeviceContext* context)
    {
        return null;
    }

    public static void VxgiSystem_delete(VxgiSystem* system)
    {
        if (system != null)
            @delete(system, (ulong)sizeof(VxgiSystem));
    }

    /// <summary>Allocates zeroed native memory.</summary>
    public static void* @new(ulong size)
    {
        var pointer = Marshal.AllocHGlobal((IntPtr)(long)size);
        for (ulong i = 0; i < size; i++)
            ((byte*)pointer)[i] = 0;
        return (void*)pointer;
    }

    public static void @delete(void* pointer, ulong size)
    {
        if (pointer != null)
            Marshal.FreeHGlobal((IntPtr)pointer);
    }

    /// <summary>Creates a view tracer of the system.</summary>
    public static VXGI.Status.Enum VxgiSystem_CreateViewTracer(VxgiSystem* system, VXGI.IViewTracer** tracer)
    {
        *tracer = null;
        return system == null ? VXGI.Status.Enum.NULL_ARGUMENT : VXGI.Status.Enum.FAILURE;
    }

    public static void VxgiSystem_DestroyViewTracer(VxgiSystem* system, VXGI.IViewTracer* tracer)
    {
    }

    /// <summary>
    /// Traces the indirect diffuse and specular light of a view from its depth and normal
    /// textures; the results are shader resource views owned by the tracer.
    /// </summary>
    public static VXGI.Status.Enum VxgiSystem_TraceView(VxgiSystem* system, VXGI.IViewTracer* tracer, IntPtr depthTexture, IntPtr normalTexture,
        float* viewport, float* cameraPosition, float* cameraDirection,
        VXGI.DiffuseTracingParameters* diffuseParameters, VXGI.SpecularTracingParameters* specularParameters,
        ID3D11ShaderResourceView** indirectDiffuse, ID3D11ShaderResourceView** indirectSpecular)
    {
        *indirectDiffuse = null;
        *indirectSpecular = null;
        return system == null || tracer == null ? VXGI.Status.Enum.NULL_ARGUMENT : VXGI.Status.Enum.FAILURE;
    }

    /// <summary>Bytecode of the geometry shader that voxelizes the scene.</summary>
    public static VXGI.Status.Enum VxgiSystem_GetVoxelizationGeometryShader(VxgiSystem* system, out byte[] bytecode)
    {
        bytecode = null;
        return system == null ? VXGI.Status.Enum.NULL_ARGUMENT : VXGI.Status.Enum.FAILURE;
    }

    /// <summary>Bytecode of the voxelization pixel shader built around the user's material pixel shader.</summary>
    public static VXGI.Status.Enum VxgiSystem_GetVoxelizationPixelShader(VxgiSystem* system, byte[] userBytecode, out byte[] bytecode)
    {
        bytecode = null;
        return system == null || userBytecode == null ? VXGI.Status.Enum.NULL_ARGUMENT : VXGI.Status.Enum.FAILURE;
    }
}

namespace VXGI
{
    public static class Status
    {
        public enum Enum
        {
            OK = 0,
            FAILURE = 1,
            NULL_ARGUMENT = 2,
        }
    }

    public static class EmittanceFormat
    {
        public enum Enum
        {
            UNORM8 = 0,
            FLOAT16 = 1,
            FLOAT32 = 2,
        }
    }

    /// <summary>Native tracer of one view.</summary>
    public struct IViewTracer
    {
    }

    /// <summary>Parameters of the diffuse (irradiance) cone tracing; 216 bytes natively.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 216)]
    public struct DiffuseTracingParameters
    {
        public float irradianceScale;
        public int numCones;
        public float tracingStep;
        public float multiBounceScale;
    }

    /// <summary>Parameters of the specular (reflection) cone tracing; 96 bytes natively.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 96)]
    public struct SpecularTracingParameters
    {
        public float irradianceScale;
        public float tracingStep;
    }
}
