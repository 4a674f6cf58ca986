using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Basic.Net.Sockets;

namespace Basic.Net.Protocol
{
    // The byte format of the protocol, big-endian: bool/byte/sbyte 1 byte, short/ushort 2, int/uint/float 4,
    // long/ulong/double 8; enums as their underlying type; string = int byte count + UTF-8 (null is written empty);
    // arrays and List<T> = int count + items (null is written empty); a class = its public instance fields, base
    // class first, in declaration order, preceded by a presence byte when it is a field or an item; a struct = its
    // fields.
    public static class PackageConverter
    {
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> _fields = new ConcurrentDictionary<Type, FieldInfo[]>();
        private static readonly ConcurrentDictionary<Type, bool> _checked = new ConcurrentDictionary<Type, bool>();

        public static void ObjectToPackage(object data, ByteBuffer buffer)
        {
            Type type = data.GetType();
            _Check(type);
            _Write(type, data, buffer, false);
        }

        public static T PackageToObject<T>(ByteBuffer buffer)
        {
            return (T)PackageToObject(typeof(T), buffer);
        }

        public static object PackageToObject(Type type, ByteBuffer buffer)
        {
            _Check(type);
            return _Read(type, buffer, false);
        }

        #region 类型检查
        // Throws when the type, or any field type under it, cannot be carried.
        private static void _Check(Type type)
        {
            if (!_checked.ContainsKey(type))
            {
                _Check(type, type.Name, new HashSet<Type>());
                _checked[type] = true;
            }
        }

        private static void _Check(Type type, string where, HashSet<Type> seen)
        {
            if (_IsScalar(type) || !seen.Add(type))
            {
                return;
            }
            Type item = _ItemType(type);
            if (item != null)
            {
                _Check(item, where + "[]", seen);
                return;
            }
            bool system = type.Namespace != null && type.Namespace.StartsWith("System");
            if (system || type.IsAbstract || type.IsInterface || type.IsPointer || type.IsGenericTypeDefinition ||
                typeof(Delegate).IsAssignableFrom(type) || (type.IsClass && type.GetConstructor(Type.EmptyTypes) == null))
            {
                throw new NotSupportedException("PackageConverter cannot carry " + type + " (at " + where + ")");
            }
            foreach (FieldInfo field in _GetFields(type))
            {
                _Check(field.FieldType, type.Name + "." + field.Name, seen);
            }
        }

        private static bool _IsScalar(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.String:
                    return true;
            }
            return false;
        }

        // The item type of a T[] or List<T>, else null.
        private static Type _ItemType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 ? type.GetElementType() : null;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        private static FieldInfo[] _GetFields(Type type)
        {
            return _fields.GetOrAdd(type, t =>
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType)
                {
                    list.InsertRange(0, c.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .OrderBy(f => f.MetadataToken));
                }
                return list.ToArray();
            });
        }
        #endregion

        #region 写
        private static void _Write(Type type, object value, ByteBuffer buffer, bool nested)
        {
            Span<byte> b = stackalloc byte[8];
            if (type.IsEnum)
            {
                Type under = Enum.GetUnderlyingType(type);
                _Write(under, Convert.ChangeType(value, under), buffer, nested);
                return;
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: b[0] = (bool)value ? (byte)1 : (byte)0; buffer.PushBytes(b.Slice(0, 1)); return;
                case TypeCode.Byte: b[0] = (byte)value; buffer.PushBytes(b.Slice(0, 1)); return;
                case TypeCode.SByte: b[0] = (byte)(sbyte)value; buffer.PushBytes(b.Slice(0, 1)); return;
                case TypeCode.Int16: BinaryPrimitives.WriteInt16BigEndian(b, (short)value); buffer.PushBytes(b.Slice(0, 2)); return;
                case TypeCode.UInt16: BinaryPrimitives.WriteUInt16BigEndian(b, (ushort)value); buffer.PushBytes(b.Slice(0, 2)); return;
                case TypeCode.Int32: BinaryPrimitives.WriteInt32BigEndian(b, (int)value); buffer.PushBytes(b.Slice(0, 4)); return;
                case TypeCode.UInt32: BinaryPrimitives.WriteUInt32BigEndian(b, (uint)value); buffer.PushBytes(b.Slice(0, 4)); return;
                case TypeCode.Int64: BinaryPrimitives.WriteInt64BigEndian(b, (long)value); buffer.PushBytes(b); return;
                case TypeCode.UInt64: BinaryPrimitives.WriteUInt64BigEndian(b, (ulong)value); buffer.PushBytes(b); return;
                case TypeCode.Single: BinaryPrimitives.WriteSingleBigEndian(b, (float)value); buffer.PushBytes(b.Slice(0, 4)); return;
                case TypeCode.Double: BinaryPrimitives.WriteDoubleBigEndian(b, (double)value); buffer.PushBytes(b); return;
                case TypeCode.String:
                    byte[] text = Encoding.UTF8.GetBytes((string)value ?? "");
                    _Write(typeof(int), text.Length, buffer, true);
                    buffer.PushBytes(text);
                    return;
            }
            Type item = _ItemType(type);
            if (item != null)
            {
                IList list = (IList)value;
                _Write(typeof(int), list == null ? 0 : list.Count, buffer, true);
                if (value is byte[])
                {
                    buffer.PushBytes((byte[])value);
                }
                else if (list != null)
                {
                    foreach (object o in list)
                    {
                        _Write(item, o, buffer, true);
                    }
                }
                return;
            }
            if (nested && !type.IsValueType)
            {
                _Write(typeof(bool), value != null, buffer, true);
                if (value == null)
                {
                    return;
                }
            }
            foreach (FieldInfo field in _GetFields(type))
            {
                _Write(field.FieldType, field.GetValue(value), buffer, true);
            }
        }
        #endregion

        #region 读
        private static object _Read(Type type, ByteBuffer buffer, bool nested)
        {
            if (type.IsEnum)
            {
                return Enum.ToObject(type, _Read(Enum.GetUnderlyingType(type), buffer, nested));
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return buffer.ReadBytes(1)[0] != 0;
                case TypeCode.Byte: return buffer.ReadBytes(1)[0];
                case TypeCode.SByte: return (sbyte)buffer.ReadBytes(1)[0];
                case TypeCode.Int16: return BinaryPrimitives.ReadInt16BigEndian(buffer.ReadBytes(2));
                case TypeCode.UInt16: return BinaryPrimitives.ReadUInt16BigEndian(buffer.ReadBytes(2));
                case TypeCode.Int32: return BinaryPrimitives.ReadInt32BigEndian(buffer.ReadBytes(4));
                case TypeCode.UInt32: return BinaryPrimitives.ReadUInt32BigEndian(buffer.ReadBytes(4));
                case TypeCode.Int64: return BinaryPrimitives.ReadInt64BigEndian(buffer.ReadBytes(8));
                case TypeCode.UInt64: return BinaryPrimitives.ReadUInt64BigEndian(buffer.ReadBytes(8));
                case TypeCode.Single: return BinaryPrimitives.ReadSingleBigEndian(buffer.ReadBytes(4));
                case TypeCode.Double: return BinaryPrimitives.ReadDoubleBigEndian(buffer.ReadBytes(8));
                case TypeCode.String: return Encoding.UTF8.GetString(buffer.ReadBytes(_ReadCount(buffer)));
            }
            Type item = _ItemType(type);
            if (item != null)
            {
                int count = _ReadCount(buffer);
                if (type == typeof(byte[]))
                {
                    return buffer.ReadBytes(count).ToArray();
                }
                IList list = type.IsArray ? Array.CreateInstance(item, count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < count; ++i)
                {
                    object o = _Read(item, buffer, true);
                    if (type.IsArray)
                    {
                        list[i] = o;
                    }
                    else
                    {
                        list.Add(o);
                    }
                }
                return list;
            }
            if (nested && !type.IsValueType && buffer.ReadBytes(1)[0] == 0)
            {
                return null;
            }
            object value = Activator.CreateInstance(type);
            foreach (FieldInfo field in _GetFields(type))
            {
                field.SetValue(value, _Read(field.FieldType, buffer, true));
            }
            return value;
        }

        // A count or byte length, checked against what is left to read.
        private static int _ReadCount(ByteBuffer buffer)
        {
            int count = BinaryPrimitives.ReadInt32BigEndian(buffer.ReadBytes(4));
            if (count < 0 || count > buffer.length - buffer.position)
            {
                throw new FormatException("bad count " + count + " at " + (buffer.position - 4));
            }
            return count;
        }
        #endregion
    }
}
