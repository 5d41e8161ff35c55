/*
 * Declares plain enums for use across the program. Only DisconnectCause and WaterQuality give
 * explicit values; the others number from zero in declaration order.
 */
using System;

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}

public enum DisconnectCause
{
	/// <summary>
	/// The codes are listed out of numeric order, so anything that stores or compares them must use
	/// these explicit values.
	/// </summary>
	ExceptionOnConnect = 1023, 
	TimeoutDisconnect = 1040, 
	InternalReceiveException = 1039, 
	DisconnectByServer = 1041, 
	DisconnectByServerLogic = 1043, 
	DisconnectByServerUserLimit = 1042, 
	Exception = 1026 
}

/// <summary>
/// Internal, so it cannot be used outside this assembly.
/// </summary>
internal enum JoinType
{
	CreateGame, 
	JoinGame, 
	JoinRandomGame
}

public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All
}

public enum OnSerializeTransform
{
    OnlyPosition,
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All
}

public enum PhotonLogLevel
{
    ErrorsOnly,
	Informational, 
	Full
}

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered
}

public enum ViewSynchronization
{
    Off,
    ReliableDeltaCompressed,
    Unreliable
}

public enum WaterQuality
{
    /// <summary>
    /// A higher number means higher quality, so numeric comparisons order the levels correctly.
    /// </summary>
    High = 2,
    Medium = 1,
    Low = 0
}
