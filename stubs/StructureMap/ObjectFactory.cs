// Stand-in for the static StructureMap.ObjectFactory of older StructureMap releases, which the
// served StructureMap 4.7.1 no longer has. It hands every call on to a StructureMap Container.
using System;
using StructureMap.Configuration.DSL;

namespace StructureMap
{
    public class ObjectFactoryExpression : Registry
    {
        public void SetAllProperties(Action<SetterConvention> action)
        {
            Policies.SetAllProperties(action);
        }
    }

    public static class ObjectFactory
    {
        private static IContainer _container = new Container();

        public static void Initialize(Action<ObjectFactoryExpression> action)
        {
            var expression = new ObjectFactoryExpression();
            action(expression);
            _container = new Container(expression);
        }

        public static void BuildUp(object target)
        {
            _container.BuildUp(target);
        }

        public static T GetInstance<T>()
        {
            return _container.GetInstance<T>();
        }
    }
}
