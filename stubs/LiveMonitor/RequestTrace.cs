// Stand-in for the live-monitor process: writes one console line for each request the program sends
// (the operation's name and the values it was sent with), so a run shows what the program asked for.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace LiveMonitor
{
    /// <summary>
    /// Writes each call of one operation to the console: "SvCtrlerPantiltNty type=PAN_TILT_START
    /// data={selectArea=3 pan=10 direct=RIGHT}". The members of a data object that are zero, false or
    /// empty are left out; a list shows its items in brackets.
    /// </summary>
    public sealed class RequestTrace : IOperationBehavior, IOperationInvoker
    {
        private readonly MethodInfo _method;
        private IOperationInvoker _invoker;

        public RequestTrace(MethodInfo method)
        {
            _method = method;
        }

        public bool IsSynchronous
        {
            get { return _invoker.IsSynchronous; }
        }

        public object[] AllocateInputs()
        {
            return _invoker.AllocateInputs();
        }

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            Write(inputs);
            return _invoker.Invoke(instance, inputs, out outputs);
        }

        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
        {
            Write(inputs);
            return _invoker.InvokeBegin(instance, inputs, callback, state);
        }

        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
        {
            return _invoker.InvokeEnd(instance, out outputs, result);
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            _invoker = dispatchOperation.Invoker;
            dispatchOperation.Invoker = this;
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation) { }

        public void Validate(OperationDescription operationDescription) { }

        private void Write(object[] inputs)
        {
            ParameterInfo[] parameters = _method.GetParameters();
            Console.WriteLine(_method.Name + string.Concat(inputs.Select((value, i) => " " + parameters[i].Name + "=" + Format(value))));
        }

        private static string Format(object value)
        {
            if (value == null || value is string || value is Enum || value.GetType().IsPrimitive || value is DateTime)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            var list = value as IEnumerable;
            if (list != null)
            {
                return "[" + string.Join(" ", list.Cast<object>().Select(Format)) + "]";
            }
            var members = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => !IsEmpty(f.GetValue(value)))
                .Select(f => f.Name + "=" + Format(f.GetValue(value)));
            return "{" + string.Join(" ", members) + "}";
        }

        private static bool IsEmpty(object value)
        {
            return value == null || value.Equals(string.Empty) || value.Equals(false) || value.Equals(0) || value.Equals(0.0);
        }
    }
}
