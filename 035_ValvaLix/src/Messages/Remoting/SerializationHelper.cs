/*
 * Makes an interface callable across a stream. On the client, RemoteInvoker<T> emits at run time a
 * class implementing T. Each of its methods packs its arguments into an object array and calls one
 * of two internal Invoke methods, which serialize the arguments, send an InvokeMethodCommand
 * through CommandsClient, and either return the deserialized result or rethrow the remote error.
 * On the server, RemoteInvokerServer<T> plugs into CommandsServer, answers the handshake by
 * comparing interface descriptions, and runs each named method on the implementation through
 * reflection. The client constructor sends the handshake, so a mismatch fails construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Runtime.Remoting;
using System.Reflection.Emit;
using System.Reflection;
using ValvaLix.Messages;

// The interface proxies are emitted into the dynamic assembly "ProxyModule" and call the internal invokers.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo( "ProxyModule" )]

namespace ValvaLix.Messages.Remoting
{
  /// <summary>
  /// Marks the generic Invoke so CreateProxy can find it by reflection. The lookup uses Single, so
  /// exactly one method may carry each marker attribute.
  /// </summary>
  internal class InvokerAttribute : Attribute
  {
    public InvokerAttribute() { }
  }

  internal class NonReturningAttribute : Attribute
  {
    public NonReturningAttribute() { }
  }

  /// <summary>
  /// Owns the CommandsClient and the generated Proxy. All proxy calls share that client, whose lock
  /// serializes them.
  /// </summary>
  public class RemoteInvoker<T>
  {
    private readonly CommandsClient client;
    public readonly T Proxy;

    /// <summary>
    /// Serializes each argument to bytes, sends the call by name and deserializes the reply's
    /// Response bytes as TResult. Null arguments skip the type check.
    /// </summary>
    [Invoker]
    internal TResult Invoke<TResult>( string name, object[] @params )
    {
      byte[][] serializedParams = new byte[@params.Length][];
      for ( int i = 0; i < @params.Length; i++ )
      {
        if ( @params[i] != null && !SerializationHelper.CanSerializeType( @params[i].GetType() ) )
          throw new NotImplementedException( "Must never happen if handshake is properly implemented." );
        serializedParams[i] = SerializationHelper.Serialize( @params[i] );
      }

      // Any reply other than InvokeMethodCommandResponse fails this cast. An ErrorCommandResponse
      // never gets here, because SendCommand throws RemoteErrorException for it first.
      InvokeMethodCommandResponse command = (InvokeMethodCommandResponse)client.SendCommand( new InvokeMethodCommand( name, serializedParams ) );

      // The server catches whatever method.Invoke throws, and that call wraps the method's own
      // exception in TargetInvocationException. That wrapper is therefore what is rethrown here.
      if ( command.HasFaulted )
        throw command.Error;

      return (TResult)SerializationHelper.Deserialize( command.Response, typeof( TResult ) );
    }

    /// <summary>
    /// Same as the generic Invoke but for void methods: the reply is only checked for an error.
    /// </summary>
    [NonReturning]
    internal void Invoke( string name, object[] @params )
    {
      byte[][] serializedParams = new byte[@params.Length][];
      for ( int i = 0; i < @params.Length; i++ )
      {
        if ( @params[i] != null && !SerializationHelper.CanSerializeType( @params[i].GetType() ) )
          throw new NotImplementedException( "Must never happen if handshake is properly implemented." );
        serializedParams[i] = SerializationHelper.Serialize( @params[i] );
      }

      InvokeMethodCommandResponse command = (InvokeMethodCommandResponse)client.SendCommand( new InvokeMethodCommand( name, serializedParams ) );

      if ( command.HasFaulted )
        throw command.Error;
    }
    /// <summary>
    /// Builds a sealed class named after T plus ProxyType in a new dynamic assembly called
    /// ProxyModule. The name matches the InternalsVisibleTo entry, so the emitted code may call the
    /// internal Invoke methods. Every call defines a new assembly.
    /// </summary>
    T CreateProxy()
    {
      Type interfaceType = typeof( T );
      AssemblyName dynamicName = new AssemblyName();
      dynamicName.Name = "ProxyModule";
      var typeBuilder = Thread.GetDomain().DefineDynamicAssembly( dynamicName, AssemblyBuilderAccess.Run ).DefineDynamicModule( "ProxyModule" ).
        DefineType( interfaceType.Name + "ProxyType", TypeAttributes.Sealed, null );
      typeBuilder.AddInterfaceImplementation( interfaceType );

      var thisType = (typeof( RemoteInvoker<> ).MakeGenericType( interfaceType ));

      // store this
      var invokerField = typeBuilder.DefineField( "m_invoker", thisType, FieldAttributes.Private );

      // constructor
      var constructionBuilder = typeBuilder.DefineConstructor( MethodAttributes.Public, CallingConventions.Standard, new Type[] { thisType } );

      // Emitted constructor: call object's constructor, then store argument 1, the invoker, in
      // m_invoker.
      var constructorIl = constructionBuilder.GetILGenerator();
      constructorIl.Emit( OpCodes.Ldarg_0 );
      constructorIl.Emit( OpCodes.Call, typeof( object ).GetConstructor( Type.EmptyTypes ) );
      constructorIl.Emit( OpCodes.Ldarg_0 );
      constructorIl.Emit( OpCodes.Ldarg_1 );
      constructorIl.Emit( OpCodes.Stfld, invokerField );
      constructorIl.Emit( OpCodes.Ret );

      // Collects T and the interfaces it inherits, level by level, until a level has none, then
      // removes repeats. For IA : IB, IC with IB : IC, the levels are [IA], [IB, IC], [IC], [], so
      // IC is met twice and kept once.
      List<Type> allImplementedInterfaces = new List<Type>();
      IEnumerable<Type> currentTypes = new Type[] { interfaceType };
      while ( currentTypes.Count() != 0 )
      {
        allImplementedInterfaces.AddRange( currentTypes );
        currentTypes = currentTypes.SelectMany( i => i.GetInterfaces() );
      }
      allImplementedInterfaces = allImplementedInterfaces.Distinct().ToList();
      var methodsOfImplementedInterfaces = allImplementedInterfaces.SelectMany( i => i.GetMethods() );

      foreach ( var interfaceMethod in methodsOfImplementedInterfaces )
      {
        var methodParameters = interfaceMethod.GetParameters();
        // Family (4) plus FamANDAssem (2) gives 6, the value of Public. With Virtual, the method
        // implements the interface method of the same name and signature.
        var methodBuilder = typeBuilder.DefineMethod( interfaceMethod.Name, MethodAttributes.Family | MethodAttributes.FamANDAssem | MethodAttributes.Virtual | MethodAttributes.HideBySig, interfaceMethod.ReturnType, Array.ConvertAll( methodParameters, p => p.ParameterType ) );

        var il = methodBuilder.GetILGenerator();

        // Builds an object[] sized to the parameter count; value types are boxed below so every
        // element is an object reference.
        var argArray = il.DeclareLocal( typeof( object[] ) );
        il.Emit( OpCodes.Ldc_I4, methodParameters.Length );
        il.Emit( OpCodes.Newarr, typeof( object ) );
        il.Emit( OpCodes.Stloc, argArray.LocalIndex );


        for ( int i = 0; i < methodParameters.Length; i++ )
        {
          il.Emit( OpCodes.Ldloc, argArray.LocalIndex );
          il.Emit( OpCodes.Ldc_I4, i );
          // Argument 0 is the proxy instance, so parameter i is argument i + 1. For int Add(int a,
          // int b), this stores boxed a and b at indexes 0 and 1.
          il.Emit( OpCodes.Ldarg, i + 1 );
          if ( methodParameters[i].ParameterType.IsValueType )
            il.Emit( OpCodes.Box, methodParameters[i].ParameterType );
          il.Emit( OpCodes.Stelem_Ref );
        }

        // Pushes the invoker, the method name and the array in the order Invoke takes them.
        il.Emit( OpCodes.Ldarg_0 );
        il.Emit( OpCodes.Ldfld, invokerField );
        il.Emit( OpCodes.Ldstr, interfaceMethod.Name );
        il.Emit( OpCodes.Ldloc, argArray.LocalIndex );

        MethodInfo invokeMethod;
        // Void methods call the non-generic Invoke. Others close Invoke<TResult> over the return
        // type, so Add calls Invoke<int>("Add", args) and its int result goes straight to ret.
        if ( interfaceMethod.ReturnType == typeof( void ) )
        {
          invokeMethod = thisType.GetMethods( BindingFlags.Instance | BindingFlags.NonPublic ).Single( m => m.GetCustomAttributes( typeof( NonReturningAttribute ), false ).Any() );
        }
        else
        {
          invokeMethod = thisType.GetMethods( BindingFlags.Instance | BindingFlags.NonPublic ).Single( m => m.GetCustomAttributes( typeof( InvokerAttribute ), false ).Any() ).MakeGenericMethod( interfaceMethod.ReturnType );
        }
        il.EmitCall( OpCodes.Call, invokeMethod, null );
        il.Emit( OpCodes.Ret );
      }


      var proxyImplementation = typeBuilder.CreateType();
      // Runs the emitted constructor with this invoker, tying the proxy to this client.
      return (T)Activator.CreateInstance( proxyImplementation, this );
    }

    public RemoteInvoker( Stream transport )
    {
      this.client = new CommandsClient( transport );
      this.Proxy = CreateProxy();

      // The proxy already exists at this point. A handshake the server rejects comes back as an
      // ErrorCommandResponse, which SendCommand turns into RemoteErrorException, so the
      // constructor throws and the invoker is never returned.
      var response = this.client.SendCommand( SerializationHelper.MakeHandshakeCommandForInterface( typeof( T ) ) );
      if ( response is ErrorCommandResponse )
        throw ( (ErrorCommandResponse)response ).Error;

    }
  }

  /// <summary>
  /// Exposes one implementation of T over a stream. Calls and handshakes arrive through the
  /// CommandsServer it creates, which does not own the transport.
  /// </summary>
  public class RemoteInvokerServer<T> : IDisposable
  {
    readonly T implementation;
    readonly CommandsServer commandsServer;

    public RemoteInvokerServer( Stream transport, T implementation )
    {
      this.implementation = implementation;
      this.commandsServer = new CommandsServer( transport );
      commandsServer.CommandReceived += OnCommandReceived;
    }

    public void Run()
    {
      this.commandsServer.Run();
    }
    public void Run( System.Threading.CancellationToken token )
    {
      this.commandsServer.Run( token );
    }

    CommandResponse OnCommandReceived( Command command, out bool stop )
    {
      // stop is never set, so the server loop ends only through cancellation or an exception.
      stop = false;
      InvokeMethodCommand imCommand = command as InvokeMethodCommand;
      DoHandshakeCommand dhCommand = command as DoHandshakeCommand;
      if ( imCommand != null )
      {
        var impl = implementation;
        // Looks the method up on the implementation's runtime type by name alone. A name not found
        // leaves method null, and overloads sharing a name throw AmbiguousMatchException.
        var method = impl.GetType().GetMethod( imCommand.MethodName );
        object[] arguments = new object[imCommand.Arguments.Count];

        for ( int i = 0; i < arguments.Length; i++ )
        {
          // Arguments are deserialized by the declared parameter types, so argument i must match
          // parameter i. Failures here happen outside the try below and escape the server loop.
          arguments[i] = SerializationHelper.Deserialize( imCommand.Arguments[i], method.GetParameters()[i].ParameterType );
        }
        object result = null;
        Exception error = null;
        try
        {
          // Exceptions from the call are caught and returned in the reply instead of ending the
          // loop.
          result = method.Invoke( implementation, arguments );
        }
        catch ( Exception ex )
        {
          error = ex;
        }

        // result is null for void methods, and whatever Serialize makes of null becomes the
        // Response.
        return new InvokeMethodCommandResponse( imCommand, SerializationHelper.Serialize( result ), error );
      }
      else if ( dhCommand != null )
      {
        var clientCommand = dhCommand;
        var serverCommand = SerializationHelper.MakeHandshakeCommandForInterface( typeof( T ) );
        // Builds the server's own description of T and compares it with the client's. A mismatch
        // is answered with an error, a match with an empty OK reply.
        if ( !SerializationHelper.AreHandshakeCommandsSame( clientCommand, serverCommand ) )
          return new ErrorCommandResponse( dhCommand, new InvalidOperationException() );
        else
          return new EmptyOkCommandResponse( command );
      }
      else
      {
        // Any other command type throws out of the handler and so out of CommandsServer.Run.
        throw new NotSupportedException();
      }
    }

    public void Dispose()
    {
      this.commandsServer.Dispose();
    }
  }
}
