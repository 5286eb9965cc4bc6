// The licence service's current package is named as plain CurrentPackage across the add-ins and as
// Ac.Products.Application.CurrentPackage where it is named in full: both are that one class.
global using CurrentPackage = Ac.Products.Application.CurrentPackage;
