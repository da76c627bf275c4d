/*
 * Sets up Web API routing and Swagger on the given configuration. Attribute routes are mapped
 * first, then a convention route under "api/" resolves the remaining controllers. Swagger here is
 * titled "Teste" and reads the same XML documentation file.
 */
using System;
using System.Web.Http;
using Swashbuckle.Application;

namespace DraraTro
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Attribute routes are added to the table before the convention route, so they are
            // matched first.
            config.MapHttpAttributeRoutes();

            // "api/pedidos/7" picks the controller named pedidos with id 7; the id can be left
            // off, as in "api/pedidos".
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional });

            config
                .EnableSwagger(c =>
                {
                    c.SingleApiVersion("v1", "Teste");
                    c.IncludeXmlComments(string.Format("{0}\\bin\\DraraTro.xml", AppDomain.CurrentDomain.BaseDirectory));
                })
                .EnableSwaggerUi(null);
        }
    }
}
