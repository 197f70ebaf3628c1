// Stand-in for the Ninject container with its Conventions and Web.Common extensions, which the
// package registry here does not serve. It holds only the members that the library's module, the
// tests and the example call, and does their work: constructor injection, conditional bindings,
// rebinding, convention binding and a request scope.
namespace Ninject
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// How the instances of one service are made.
    /// </summary>
    public class Binding
    {
        internal Func<StandardKernel, object> Create;

        internal Type InjectedInto;

        internal bool InRequestScope;

        private object _instance;

        internal object Activate(StandardKernel kernel)
        {
            return InRequestScope ? _instance ??= Create(kernel) : Create(kernel);
        }
    }

    /// <summary>
    /// The binding of the service <typeparamref name="T"/>, as its fluent calls build it.
    /// </summary>
    public class Binding<T> : Binding
    {
        public Binding<T> To<TImplementation>() where TImplementation : T
        {
            Create = kernel => kernel.Construct(typeof(TImplementation));
            return this;
        }

        public Binding<T> ToMethod(Func<StandardKernel, T> method)
        {
            Create = kernel => method(kernel);
            return this;
        }

        /// <summary>
        /// Used only for the constructor parameters of <typeparamref name="TParent"/>, where it wins
        /// over the service's unconditional bindings.
        /// </summary>
        public Binding<T> WhenInjectedInto<TParent>()
        {
            InjectedInto = typeof(TParent);
            return this;
        }
    }

    /// <summary>
    /// Holds the bindings that its modules make, and builds the services asked of it.
    /// </summary>
    public class StandardKernel
    {
        private readonly Dictionary<Type, List<Binding>> _bindings = new Dictionary<Type, List<Binding>>();

        public StandardKernel(params Modules.NinjectModule[] modules)
        {
            foreach (var module in modules)
            {
                module.Kernel = this;
                module.Load();
            }
        }

        public Binding<T> Bind<T>()
        {
            var binding = new Binding<T>();
            Add(typeof(T), binding);
            return binding;
        }

        /// <summary>
        /// Drops the service's earlier bindings before binding it anew.
        /// </summary>
        public Binding<T> Rebind<T>()
        {
            _bindings.Remove(typeof(T));
            return Bind<T>();
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T), null);
        }

        internal void Add(Type service, Binding binding)
        {
            if (!_bindings.TryGetValue(service, out var bindings))
            {
                _bindings[service] = bindings = new List<Binding>();
            }
            bindings.Add(binding);
        }

        internal object Construct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Get(p.ParameterType, type)).ToArray());
        }

        private object Get(Type service, Type parent)
        {
            _bindings.TryGetValue(service, out var bindings);
            var binding = bindings?.FirstOrDefault(b => parent != null && b.InjectedInto?.IsAssignableFrom(parent) == true)
                ?? bindings?.FirstOrDefault(b => b.InjectedInto == null)
                ?? throw new InvalidOperationException($"No binding is registered for {service.FullName}.");
            return binding.Activate(this);
        }
    }
}

namespace Ninject.Modules
{
    /// <summary>
    /// A set of bindings that a kernel loads.
    /// </summary>
    public abstract class NinjectModule
    {
        public StandardKernel Kernel { get; internal set; }

        public abstract void Load();

        protected Binding<T> Bind<T>()
        {
            return Kernel.Bind<T>();
        }

        protected Binding<T> Rebind<T>()
        {
            return Kernel.Rebind<T>();
        }
    }
}

namespace Ninject.Extensions.Conventions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    public static class KernelExtensions
    {
        /// <summary>
        /// Binds the classes that <paramref name="convention"/> selects, from the assembly that calls
        /// this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Bind(this StandardKernel kernel, Action<ConventionSyntax> convention)
        {
            convention(new ConventionSyntax(kernel, Assembly.GetCallingAssembly()));
        }
    }

    public class ConventionSyntax
    {
        private readonly StandardKernel _kernel;

        private readonly Assembly _callingAssembly;

        private IEnumerable<Type> _types = Type.EmptyTypes;

        internal ConventionSyntax(StandardKernel kernel, Assembly callingAssembly)
        {
            _kernel = kernel;
            _callingAssembly = callingAssembly;
        }

        public ConventionSyntax FromThisAssembly()
        {
            _types = _callingAssembly.GetExportedTypes();
            return this;
        }

        public ConventionSyntax SelectAllClasses()
        {
            _types = _types.Where(t => t.IsClass && !t.IsAbstract);
            return this;
        }

        public ConventionSyntax Excluding<T>()
        {
            _types = _types.Where(t => t != typeof(T));
            return this;
        }

        /// <summary>
        /// Binds each selected class to every interface that it implements.
        /// </summary>
        public void BindAllInterfaces()
        {
            foreach (var type in _types)
            {
                foreach (var service in type.GetInterfaces())
                {
                    _kernel.Add(service, new Binding { Create = kernel => kernel.Construct(type) });
                }
            }
        }
    }
}

namespace Ninject.Web.Common
{
    public static class RequestScopeExtensions
    {
        /// <summary>
        /// No web request exists here, so one instance is kept for the kernel's life.
        /// </summary>
        public static Binding<T> InRequestScope<T>(this Binding<T> binding)
        {
            binding.InRequestScope = true;
            return binding;
        }
    }
}
