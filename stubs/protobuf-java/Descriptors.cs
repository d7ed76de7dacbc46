// Stand-in for protobuf-java's Descriptors: the descriptors of a generated file, built from the serialized
// FileDescriptorProto that generated code embeds; parsing and cross-linking are handed on to
// Google.Protobuf.Reflection.FileDescriptor.BuildFromByteStrings.
using System.Collections.Generic;
using System.Linq;
using GP = Google.Protobuf;
using GPR = Google.Protobuf.Reflection;

namespace com.google.protobuf
{
    /// <summary>
    /// The ExtensionRegistry returned by the assigner is dropped in this stub. When that registry
    /// is not null, protobuf-java parses the descriptor bytes again with it, so that custom options
    /// are read as known extensions.
    /// </summary>
    public static class Descriptors
    {
        public sealed class FileDescriptor : java.lang.Object
        {
            private readonly List<GP.ByteString> data;
            private readonly java.util.List messageTypes;

            private FileDescriptor(List<GP.ByteString> data, GPR.FileDescriptor proto)
            {
                this.data = data;
                messageTypes = list(proto.MessageTypes.Select(type => new Descriptor(type)));
            }

            public java.util.List getMessageTypes() { return messageTypes; }

            /// <summary>
            /// Builds the file described by the joined chunks (one byte per char) on its dependencies, then lets the
            /// assigner store the descriptors in the generated class.
            /// </summary>
            public static void internalBuildGeneratedFileFrom(string[] descriptorDataParts, FileDescriptor[] dependencies, InternalDescriptorAssigner descriptorAssigner)
            {
                byte[] bytes = string.Concat(descriptorDataParts).Select(c => (byte)c).ToArray();
                List<GP.ByteString> data = dependencies.SelectMany(d => d.data).Distinct().ToList();
                data.Add(GP.ByteString.CopyFrom(bytes));
                GPR.FileDescriptor built = GPR.FileDescriptor.BuildFromByteStrings(data).Last();
                descriptorAssigner.assignDescriptors(new FileDescriptor(data, built));
            }

            public interface InternalDescriptorAssigner
            {
                ExtensionRegistry assignDescriptors(FileDescriptor root);
            }
        }

        /// <summary>
        /// Of its members, this stub Descriptor makes only getEnumTypes public. protobuf-java's
        /// Descriptor also offers getName, getFields, getNestedTypes and more.
        /// </summary>
        public sealed class Descriptor : java.lang.Object
        {
            internal readonly List<FieldDescriptor> fields;
            private readonly java.util.List enumTypes;

            internal Descriptor(GPR.MessageDescriptor proto)
            {
                fields = proto.Fields.InDeclarationOrder().Select(field => new FieldDescriptor(field, this)).ToList();
                enumTypes = list(proto.EnumTypes.Select(type => new EnumDescriptor(type)));
            }

            public java.util.List getEnumTypes() { return enumTypes; }
        }

        public sealed class FieldDescriptor : java.lang.Object
        {
            internal readonly GPR.FieldDescriptor proto;
            internal readonly Descriptor containingType;

            internal FieldDescriptor(GPR.FieldDescriptor proto, Descriptor containingType)
            {
                this.proto = proto;
                this.containingType = containingType;
            }
        }

        public sealed class EnumDescriptor : java.lang.Object
        {
            private readonly java.util.List values;

            internal EnumDescriptor(GPR.EnumDescriptor proto)
            {
                values = list(proto.Values.Select(value => new EnumValueDescriptor(value.Index, this)));
            }

            public java.util.List getValues() { return values; }
        }

        public sealed class EnumValueDescriptor : java.lang.Object
        {
            private readonly int index;
            private readonly EnumDescriptor type;

            internal EnumValueDescriptor(int index, EnumDescriptor type)
            {
                this.index = index;
                this.type = type;
            }

            public int getIndex() { return index; }

            public EnumDescriptor getType() { return type; }
        }

        private static java.util.List list(IEnumerable<object> items)
        {
            java.util.ArrayList result = new java.util.ArrayList(java.util.Collections.emptyList());
            foreach (object item in items)
            {
                result.add(item);
            }
            return java.util.Collections.unmodifiableList(result);
        }
    }
}
