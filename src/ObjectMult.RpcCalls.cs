/*
 * Turns server-side calls into network messages, one method per remote procedure, each addressed
 * to this object and sent to every client, except the last method, which sends to one chosen
 * connection. Every method follows the same path: refuse and log when no server is running, build
 * a fresh NetworkWriter, write a fixed pair of Int16 values, the RPC's identifier constant and
 * this object's netId, then append the arguments in parameter order and hand the buffer to
 * SendRPCInternal or SendTargetRPCInternal. Each call allocates its own writer, so no state is
 * shared and the methods can be called in any order. Whatever decodes these messages must read
 * each field in exactly the order and encoding written here, so reordering, adding or retyping a
 * write breaks the receiving side.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Types;
using Unity;
public partial class ObjectMult : NetworkBehaviour {
    /// <summary>
    /// The explosion message mixes fixed-size and packed fields: agentID and explosionPos are
    /// written whole, while the type byte and explosionNetID use the packed unsigned form, so the
    /// reader has to match each field's encoding as well as its position.
    /// </summary>
    public void CallRpcSpawnExplosion ( NetworkInstanceId agentID, Vector2 explosionPos, System.Byte explosionTypeByte, System.Boolean immediateHit, System.Int32 explosionNetID, System.Boolean mustHitOnServer ) {
        // Only a running server may send; on a client, or before a server starts, this logs an
        // error and returns without sending anything, so callers get no exception and cannot
        // assume the call reached anyone.
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcSpawnExplosion called on client." );
            return ;
        }
        // A writer is created per call, so one RPC's bytes never end up in another RPC's message.
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        // These two Int16 values open every message built in this file and come before the
        // identifier; they are written identically in each method, so any change to them has to be
        // made in all methods together.
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        // The identifier constant tells the receiver which RPC the payload belongs to; it is
        // written packed, so it has to be read back with the matching packed reader and not as a
        // plain four-byte UInt32.
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcSpawnExplosion );
        // The netId of this object's NetworkIdentity addresses the message to the matching
        // instance; GetComponent returns null when the GameObject has no NetworkIdentity, and the
        // netId access then throws before anything is sent.
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( agentID );
        // A Vector2 is written as its two float components, x then y.
        writer.Write( explosionPos );
        // Widening the byte to UInt32 keeps its value in the 0 to 255 range, and the packed form
        // spends fewer bytes on small numbers than a fixed four-byte field would.
        writer.WritePackedUInt32( ( System.UInt32 ) explosionTypeByte );
        writer.Write( immediateHit );
        // Casting a signed Int32 to UInt32 keeps the bit pattern: an id of 7 goes out as 7, but -1
        // becomes 4294967295, which takes the packed form's longest encoding, and the reader must
        // cast back to Int32 to recover -1.
        writer.WritePackedUInt32( ( System.UInt32 ) explosionNetID );
        writer.Write( mustHitOnServer );
        // The 0 is the channel argument of SendRPCInternal and is the same for every RPC here; the
        // name string matches the RPC named in the error message above.
        SendRPCInternal( writer, 0, "RpcSpawnExplosion" );
    }
    /// <summary>
    /// Carries a full item description in one message with fifteen arguments: the three arrays go
    /// through helper methods, every Int32 travels in the packed unsigned form, and strings and
    /// booleans are written directly.
    /// </summary>
    public void CallRpcAddItem ( System.Int32 itemNetID, System.String itemName, System.Int32 itemCount, System.String[] contentsArray, System.Int32[] chunksArray, System.Int32[] sectorsArray, System.Int32 slotNumber, System.Boolean notNew, System.Boolean puttingBack, System.String itemType, System.Boolean isWeapon, System.Int32 tiedToItemCode, System.Boolean identifiedContents, System.Int32 specificChunk, System.Int32 specificSector ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcAddItem called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcAddItem );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        // Like every packed Int32 in this payload, a negative itemNetID or itemCount comes through
        // intact only if the reader casts the unsigned value back to Int32.
        writer.WritePackedUInt32( ( System.UInt32 ) itemNetID );
        writer.Write( itemName );
        writer.WritePackedUInt32( ( System.UInt32 ) itemCount );
        // The arrays are written as three separate sequences by helper methods; nothing here
        // checks that contentsArray, chunksArray and sectorsArray have matching lengths.
        Unity.GeneratedNetworkCode._WriteArrayString_None( writer, contentsArray );
        Unity.GeneratedNetworkCode._WriteArrayInt32_None( writer, chunksArray );
        Unity.GeneratedNetworkCode._WriteArrayInt32_None( writer, sectorsArray );
        writer.WritePackedUInt32( ( System.UInt32 ) slotNumber );
        writer.Write( notNew );
        writer.Write( puttingBack );
        // itemName and itemType are both strings with many fields between them; strings carry no
        // field names, so writing them in swapped positions would still succeed but would hand the
        // receiver the wrong values.
        writer.Write( itemType );
        writer.Write( isWeapon );
        writer.WritePackedUInt32( ( System.UInt32 ) tiedToItemCode );
        writer.Write( identifiedContents );
        // specificChunk and specificSector close the payload, so any field appended after them
        // also has to be read last on the receiving side.
        writer.WritePackedUInt32( ( System.UInt32 ) specificChunk );
        writer.WritePackedUInt32( ( System.UInt32 ) specificSector );
        SendRPCInternal( writer, 0, "RpcAddItem" );
    }
    /// <summary>
    /// Only the item name follows the common header, so the receiver has nothing but that string to
    /// identify the item.
    /// </summary>
    public void CallRpcEquipItem ( System.String itemName ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcEquipItem called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcEquipItem );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( itemName );
        SendRPCInternal( writer, 0, "RpcEquipItem" );
    }
    /// <summary>
    /// Extends the equip message with a contents array written after the name; it uses its own
    /// identifier constant, so a receiver tells the two equip messages apart by identifier and not
    /// by payload length.
    /// </summary>
    public void CallRpcEquipItemWithContent ( System.String itemName, System.String[] itemContent ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcEquipItemWithContent called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcEquipItemWithContent );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( itemName );
        Unity.GeneratedNetworkCode._WriteArrayString_None( writer, itemContent );
        SendRPCInternal( writer, 0, "RpcEquipItemWithContent" );
    }
    /// <summary>
    /// Parameterless RPCs like this one send only the header, identifier and netId, so the message
    /// itself is the whole signal and the object it concerns comes from netId alone.
    /// </summary>
    public void CallRpcUnequipArmor () {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcUnequipArmor called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcUnequipArmor );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        SendRPCInternal( writer, 0, "RpcUnequipArmor" );
    }
    /// <summary>
    /// Same shape as CallRpcUnequipArmor; only the identifier constant and the name strings differ,
    /// so copying one method into another means changing all three together.
    /// </summary>
    public void CallRpcUnequipArmorHead () {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcUnequipArmorHead called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcUnequipArmorHead );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        SendRPCInternal( writer, 0, "RpcUnequipArmorHead" );
    }
    /// <summary>
    /// No health amount is written; the payload is just the common header, identifier and netId.
    /// </summary>
    public void CallRpcChangeHealth () {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcChangeHealth called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcChangeHealth );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        SendRPCInternal( writer, 0, "RpcChangeHealth" );
    }
    /// <summary>
    /// Two NetworkInstanceId fields travel here, causingAgentID and cameFromClient, with showText
    /// between them; because they share a type, swapping them would still decode without error but
    /// with their roles reversed.
    /// </summary>
    public void CallRpcAddStatusEffect ( System.String statusEffectName, NetworkInstanceId causingAgentID, System.Boolean showText, NetworkInstanceId cameFromClient ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcAddStatusEffect called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcAddStatusEffect );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( statusEffectName );
        writer.Write( causingAgentID );
        writer.Write( showText );
        writer.Write( cameFromClient );
        SendRPCInternal( writer, 0, "RpcAddStatusEffect" );
    }
    /// <summary>
    /// Same fields as the add message without causingAgentID, so the layout becomes string, bool,
    /// id instead of string, id, bool, id.
    /// </summary>
    public void CallRpcRemoveStatusEffect ( System.String statusEffectName, System.Boolean showText, NetworkInstanceId cameFromClient ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcRemoveStatusEffect called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcRemoveStatusEffect );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( statusEffectName );
        writer.Write( showText );
        writer.Write( cameFromClient );
        SendRPCInternal( writer, 0, "RpcRemoveStatusEffect" );
    }
    /// <summary>
    /// Each call sends exactly one message, so calling this twice sends two, and nothing here
    /// suppresses the duplicate.
    /// </summary>
    public void CallRpcEnterBox () {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcEnterBox called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcEnterBox );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        SendRPCInternal( writer, 0, "RpcEnterBox" );
    }
    /// <summary>
    /// The counterpart to CallRpcEnterBox has the same empty payload and differs only in its
    /// identifier constant.
    /// </summary>
    public void CallRpcExitBox () {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcExitBox called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcExitBox );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        SendRPCInternal( writer, 0, "RpcExitBox" );
    }
    /// <summary>
    /// This method only serializes and sends; it removes nothing on the server itself.
    /// </summary>
    public void CallRpcDestroy () {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcDestroy called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcDestroy );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        SendRPCInternal( writer, 0, "RpcDestroy" );
    }
    /// <summary>
    /// The vector sizes differ: wallPos is written as two floats and objectPos as three, followed
    /// by a one-field bool, so the reader must use the Vector2 reader first and the Vector3 reader
    /// second.
    /// </summary>
    public void CallRpcDestroyWall ( Vector2 wallPos, Vector3 objectPos, System.Boolean burntDown ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcDestroyWall called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcDestroyWall );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( wallPos );
        writer.Write( objectPos );
        writer.Write( burntDown );
        SendRPCInternal( writer, 0, "RpcDestroyWall" );
    }
    /// <summary>
    /// Another empty-payload message; the object is identified only by the netId written after the
    /// identifier.
    /// </summary>
    public void CallRpcDestroyLightReal () {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcDestroyLightReal called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcDestroyLightReal );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        SendRPCInternal( writer, 0, "RpcDestroyLightReal" );
    }
    /// <summary>
    /// textType and myText are written back to back as strings, so their order is the only thing
    /// that tells them apart on the wire.
    /// </summary>
    public void CallRpcSpawnStatusText ( System.String textType, System.String myText, NetworkInstanceId cameFromClient ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcSpawnStatusText called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcSpawnStatusText );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( textType );
        writer.Write( myText );
        writer.Write( cameFromClient );
        SendRPCInternal( writer, 0, "RpcSpawnStatusText" );
    }
    /// <summary>
    /// Say and SayDialogue share the same argument shape, a string then a bool, so only their
    /// identifier constants tell the two messages apart.
    /// </summary>
    public void CallRpcSay ( System.String myDialogue, System.Boolean importantText ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcSay called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcSay );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( myDialogue );
        writer.Write( importantText );
        SendRPCInternal( writer, 0, "RpcSay" );
    }
    public void CallRpcSayDialogue ( System.String type, System.Boolean importantText ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcSayDialogue called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcSayDialogue );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( type );
        writer.Write( importantText );
        SendRPCInternal( writer, 0, "RpcSayDialogue" );
    }
    /// <summary>
    /// A single string is sent, its size on the wire grows with the message text, and no length
    /// limit is applied here.
    /// </summary>
    public void CallRpcSendChatMessage ( System.String myMessage ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcSendChatMessage called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcSendChatMessage );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( myMessage );
        SendRPCInternal( writer, 0, "RpcSendChatMessage" );
    }
    /// <summary>
    /// Here the clip name comes first and the id last, the opposite of the two object audio RPCs
    /// that follow.
    /// </summary>
    public void CallRpcPlayAudioPlayer ( System.String clipName, NetworkInstanceId cameFromClient ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcPlayAudioPlayer called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcPlayAudioPlayer );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( clipName );
        writer.Write( cameFromClient );
        SendRPCInternal( writer, 0, "RpcPlayAudioPlayer" );
    }
    /// <summary>
    /// PlayAudioObject and StopAudio write the same layout, an id and then a clip name, and differ
    /// only in identifier.
    /// </summary>
    public void CallRpcPlayAudioObject ( NetworkInstanceId playfieldObjectID, System.String clipName ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcPlayAudioObject called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcPlayAudioObject );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( playfieldObjectID );
        writer.Write( clipName );
        SendRPCInternal( writer, 0, "RpcPlayAudioObject" );
    }
    /// <summary>
    /// The clip name is sent together with the id, so a receiver can tell which sound on that
    /// object the message refers to.
    /// </summary>
    public void CallRpcStopAudio ( NetworkInstanceId playfieldObjectID, System.String clipName ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcStopAudio called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcStopAudio );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( playfieldObjectID );
        writer.Write( clipName );
        SendRPCInternal( writer, 0, "RpcStopAudio" );
    }
    /// <summary>
    /// The relation is sent as a string, so its size on the wire depends on the text.
    /// </summary>
    public void CallRpcSetRel ( NetworkInstanceId otherAgentID, System.String newRel ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcSetRel called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcSetRel );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( otherAgentID );
        writer.Write( newRel );
        SendRPCInternal( writer, 0, "RpcSetRel" );
    }
    /// <summary>
    /// objectID is written as a separate field after this object's own netId, so the message names
    /// two objects: the sender and the one to animate.
    /// </summary>
    public void CallRpcPlayObjectAnim ( NetworkInstanceId objectID, System.String animType ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcPlayObjectAnim called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcPlayObjectAnim );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( objectID );
        writer.Write( animType );
        SendRPCInternal( writer, 0, "RpcPlayObjectAnim" );
    }
    /// <summary>
    /// One string follows the header, and its value travels unchanged.
    /// </summary>
    public void CallRpcPlayObjectSpriteEffect ( System.String effectType ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcPlayObjectSpriteEffect called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcPlayObjectSpriteEffect );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( effectType );
        SendRPCInternal( writer, 0, "RpcPlayObjectSpriteEffect" );
    }
    /// <summary>
    /// Same single-string layout as CallRpcPlayObjectSpriteEffect, under a different identifier.
    /// </summary>
    public void CallRpcSetObjectSprite ( System.String newSprite ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcSetObjectSprite called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcSetObjectSprite );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.Write( newSprite );
        SendRPCInternal( writer, 0, "RpcSetObjectSprite" );
    }
    /// <summary>
    /// The effect byte is packed before the position here, the reverse of CallRpcSpawnExplosion,
    /// where the position comes first; a copied reader must follow each method's own order.
    /// </summary>
    public void CallRpcSpawnParticleEffect ( System.Byte effectTypeByte, Vector2 particlePosition ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcSpawnParticleEffect called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcSpawnParticleEffect );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.WritePackedUInt32( ( System.UInt32 ) effectTypeByte );
        writer.Write( particlePosition );
        SendRPCInternal( writer, 0, "RpcSpawnParticleEffect" );
    }
    /// <summary>
    /// The byte is widened to UInt32 and packed, so a value such as 200 is sent as 200 and fits the
    /// 0 to 255 range on reading.
    /// </summary>
    public void CallRpcSpawnStateIndicator ( System.Byte indicatorTypeByte ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcSpawnStateIndicator called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcSpawnStateIndicator );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.WritePackedUInt32( ( System.UInt32 ) indicatorTypeByte );
        SendRPCInternal( writer, 0, "RpcSpawnStateIndicator" );
    }
    /// <summary>
    /// The payload is empty, so it does not say which indicator type CallRpcSpawnStateIndicator
    /// set.
    /// </summary>
    public void CallRpcStateIndicatorOff () {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcStateIndicatorOff called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcStateIndicatorOff );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        SendRPCInternal( writer, 0, "RpcStateIndicatorOff" );
    }
    /// <summary>
    /// Another empty payload: the header, the identifier and this object's netId.
    /// </summary>
    public void CallRpcAgentFlash () {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcAgentFlash called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcAgentFlash );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        SendRPCInternal( writer, 0, "RpcAgentFlash" );
    }
    /// <summary>
    /// The screen effect travels as a single packed byte value, widened the same way as the other
    /// byte arguments in this file.
    /// </summary>
    public void CallRpcScreenEffect ( System.Byte effectNameByte ) {
        if ( !NetworkServer.active ) {
            Debug.LogError( "RPC Function RpcScreenEffect called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kRpcRpcScreenEffect );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        writer.WritePackedUInt32( ( System.UInt32 ) effectNameByte );
        SendRPCInternal( writer, 0, "RpcScreenEffect" );
    }
    /// <summary>
    /// Unlike the other methods, this sends to the single connection the caller passes in instead
    /// of to all clients, with the wall positions serialized by the Vector2 array helper.
    /// </summary>
    public void CallTargetRetrieveDestroyedWalls ( NetworkConnection targetConnection, Vector2[] destroyedWallArray ) {
        if ( !NetworkServer.active ) {
            // The error text says TargetRPC, but the guard is the same server-active check used by
            // every other method.
            Debug.LogError( "TargetRPC Function TargetRetrieveDestroyedWalls called on client." );
            return ;
        }
        UnityEngine.Networking.NetworkWriter writer = new UnityEngine.Networking.NetworkWriter();
        writer.Write( ( System.Int16 ) 0 );
        writer.Write( ( System.Int16 ) 2 );
        writer.WritePackedUInt32( ( uint ) ObjectMult.kTargetRpcTargetRetrieveDestroyedWalls );
        writer.Write( base.GetComponent<NetworkIdentity>().netId );
        Unity.GeneratedNetworkCode._WriteArrayVector2_None( writer, destroyedWallArray );
        // targetConnection is passed unchanged to SendTargetRPCInternal, which takes the
        // connection as an extra first argument in front of the writer, the channel and the name.
        SendTargetRPCInternal( targetConnection, writer, 0, "TargetRetrieveDestroyedWalls" );
    }
}
