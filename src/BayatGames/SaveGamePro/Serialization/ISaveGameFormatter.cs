/*
 * Defines the serializer contract: write an object to a stream, read one back as a new object or
 * into an existing one, and report which types it handles.
 */
using System;
using System.IO;

namespace BayatGames.SaveGamePro.Serialization
{
    public interface ISaveGameFormatter
    {
        void Serialize(Stream output, object value, SaveGameSettings settings);
        object Deserialize(Stream input, Type type, SaveGameSettings settings);
        void DeserializeInto(Stream input, object value, SaveGameSettings settings);
        bool IsTypeSupported(Type type);
    }
}
