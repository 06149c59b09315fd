/*
 * Immutable value that pairs an event type with an optional untyped payload, which receivers cast
 * according to the type.
 */
namespace TPC_Controller
{
	public struct TPCEvent
	{
		private TPCEventTypes _eventType;
		private object _value;

		public TPCEvent(TPCEventTypes type, object value = null){
			_eventType = type;
			_value = value;
		}

		public TPCEventTypes EventType {
			get { return _eventType; }
		}

		public object Value {
			get { return _value; }
		}
	}
}
