/*
 * Declares six internal, assembly-level marker attributes that share the name
 * CppInlineNamespaceAttribute, each in its own namespace. It then defines exception types for
 * module-load failures and a singleton that runs cleanup handlers when the application domain
 * unloads or the process exits. ModuleLoadExceptionHandlerException adds a nested exception beside
 * the usual inner one and carries it through serialization and ToString. ModuleUninitializer
 * collects EventHandler delegates on a lock-guarded stack and runs them from its unload handler,
 * newest first.
 */
using System;
using System.Reflection;

namespace vc.cppcli.attributes.al {
    using System;

    /// <summary>
    /// AllowMultiple lets an assembly carry any number of these. Because each namespace declares
    /// its own copy, each one is a distinct attribute type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        /// <summary>
        /// The name argument is not stored anywhere, so the only record of it is the attribute's
        /// constructor argument in metadata.
        /// </summary>
        public CppInlineNamespaceAttribute(string name) {}
    }
}
namespace vc.cppcli.attributes.ag {using System;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string name) {}
    }}

namespace vc.cppcli.attributes.ah {
    using System;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string name) {}
    }}

namespace vc.cppcli.attributes.az {
using System;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string name) {}
    }
}

namespace vc.cppcli.attributes.aw
{
    using System;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute 
    {
        public CppInlineNamespaceAttribute(string name) {}
    }
}


namespace vc.cppcli.attributes.aj {
    using System;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string name) {}
    }}
namespace CrtImplementationDetails {
    using System;
    using System.Collections;
    using System.Threading;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Runtime.ConstrainedExecution;
    using System.Security;
    using System.Security.Permissions;


// ---------------------------------------------------------------------------
// Exception classes
// ---------------------------------------------------------------------------
    [System.Serializable]
    internal class Exception: System.Exception {
        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Primary exception</param>
        /// 
        public Exception(String message, System.Exception innerException): base(message, innerException) {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// 
        public Exception(String message): base(message) {}
    }

    /// <summary>
    /// Extends ModuleLoadException with a second exception that arises after the primary one. That
    /// second exception is kept separately from InnerException.
    /// </summary>
    [System.Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException {
        protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
            // The key "NestedException" must stay identical to the one GetObjectData writes, or
            // deserialization cannot find the nested exception.
            NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
            // GC.KeepAlive keeps this instance reachable until this point in the method.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Placeholders are filled as {0} type, {1} message, {2} primary exception text and {3}
        /// nested exception text.
        /// </summary>
        private const String formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}" 
                                      + "\n--- End of primary exception ---\n"
                                      + "\n--- Start of nested exception ---\n{3}"
                                      + "\n--- End of nested exception ---\n";
        private System.Exception nestedException;
        
        public ModuleLoadExceptionHandlerException(String message, System.Exception innerException, System.Exception nestedException) : base(message, innerException) 
        {           
            NestedException = nestedException;
        }

        public System.Exception NestedException 
        {
            get 
            {
                return nestedException;
            }
            set
            {
                nestedException = value;
            }
        }

        public override String ToString() 
        {
            // A missing inner or nested exception becomes an empty section rather than an error.
            // For example, message "load failed" with no inner exception prints the type, ": load
            // failed", and then an empty block between the primary start and end markers.
            String innerMessage   = InnerException != null ? InnerException.ToString() : String.Empty;
            String nestedMessage  = NestedException != null ? NestedException.ToString() : String.Empty;
            
            String returnValue = String.Format( formatString, 
                                                GetType(), 
                                                Message != null ? Message : String.Empty, 
                                                innerMessage != null ? innerMessage : String.Empty,
                                                nestedMessage != null ? nestedMessage : String.Empty);
            GC.KeepAlive(this);
            
            return returnValue;   
        }

        [SecurityCritical]
        override public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
        {
            base.GetObjectData(info, context);
            // Stores the nested exception with an explicit System.Exception type, which the
            // deserialization constructor reads back and casts.
            info.AddValue("NestedException", NestedException, typeof(System.Exception));
            GC.KeepAlive(this);
        }
    }

    [System.Serializable]
    internal class ModuleLoadException : System.Exception {
        protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
        public ModuleLoadException(String message, System.Exception innerException): base(message, innerException) {}
        public ModuleLoadException(String message): base(message) {}

        /// <summary>
        /// Ready-made message text for reporting that a second failure followed the one that
        /// stopped the module loading.
        /// </summary>
        public const String Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
    }

    [System.Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception {
        protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Has no message parameter, so System.Exception supplies its default message.
        /// </summary>
        public OpenMPWithMultipleAppdomainsException() { }
    }

    /// <summary>
    /// Inherits System.Collections.Stack, so handlers come out in reverse order of registration.
    /// </summary>
    internal class ModuleUninitializer : System.Collections.Stack {
        /// <summary>
        /// A handle to the singleton instance;
        /// </summary>
        internal static ModuleUninitializer _ModuleUninitializer;
    
        /// <summary>
        /// Constructor
        /// Specifies which Domain unload event handler to call
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer() {
            // One delegate serves both events, so unload and process exit run the same cleanup
            // path.
            EventHandler handler = new EventHandler (SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit  += handler;
        }

        //This lock guards the handler stack
        private static Object lockObject = new Object();

        /// <summary>
        /// Adds a EventHandler to the stack
        /// </summary>
        /// <param name="handler"> a handler to add </param>
        [System.Security.SecuritySafeCritical]
        internal void AddHandler(EventHandler handler) {
            // mustrelease turns true only once Monitor.Enter has actually taken the lock, so the
            // finally block never exits a lock it does not hold.
            bool mustrelease =false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(lockObject, ref mustrelease);
                // Prepares the handler in advance so it can be called inside the constrained
                // region at unload.
                RuntimeHelpers.PrepareDelegate(handler);
                Push(handler);
            }
            finally {
                if (mustrelease)
                    Monitor.Exit(lockObject);
            }
        }

        [System.Security.SecurityCritical]
        static ModuleUninitializer() {
            // Runs the first time the type is used, creating the single instance and subscribing
            // its handler to both events.
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [PrePrepareMethod]
        [System.Security.SecurityCritical]
        private void SingletonDomainUnload (Object source, EventArgs arguments) {
            bool mustrelease =false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(lockObject, ref mustrelease);
                // Enumeration follows stack order. If A is added before B, B runs first, then A.
                // An exception thrown by a handler leaves the loop and skips the handlers below
                // it.
                foreach(EventHandler h in this){
                    h(source, arguments);
                }
            }
            finally {
                // Releases the lock even when a handler throws.
                if (mustrelease)
                    Monitor.Exit(lockObject);
            }
        }

    }
}
