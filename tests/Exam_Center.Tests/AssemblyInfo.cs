using System.Threading;
using NUnit.Framework;

// Windows Forms needs a single-threaded apartment.
[assembly: Apartment(ApartmentState.STA)]
