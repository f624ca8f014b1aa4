using System;
using System.IO;
using System.Linq;

namespace ValteMex.VIM.Common.Recommendations
{
    public class DataGroupGuidGenerator
    {
        private static readonly byte[] GuidSuffix = new byte[]
            {
                0x07,
                0x07,
                0x07,
                0x07,
                0x07,
                0x07,
                0x07,
                0x07
            };

        /// <summary>
        /// Packs the entity id into the first 4 bytes and the group type into the next 2, then adds
        /// a fixed suffix, so GetIdFromGuid can read both back.
        /// </summary>
        public static Guid GenerateGuid(int id, GroupType type)
        {
            return new Guid(id, (short)type, 0, GuidSuffix);
        }

        /// <summary>
        /// Rejects any guid whose type is not Cluster or EsxHost or whose last 8 bytes differ from
        /// the suffix, so guids made elsewhere cannot be taken for entity ids.
        /// </summary>
        public static int GetIdFromGuid(Guid guid, out GroupType type)
        {
            var bytes = guid.ToByteArray();

            type = (GroupType)BitConverter.ToInt16(bytes, 4);
            if (type != GroupType.Cluster && type != GroupType.EsxHost)
            {
                throw new InvalidDataException(string.Format("Unknown GroupType '{0}' in guid: {1}", (short)type, guid));
            }

            if (!bytes.Skip(8).SequenceEqual(GuidSuffix))
            {
                throw new InvalidDataException(string.Format("Unexpected GuidSuffix in guid: {0}", guid));
            }

            return BitConverter.ToInt32(bytes, 0);
        }
    }
}
