/*
 * Builds and runs the web host, registering controllers, Swagger and the report service, enabling
 * the Swagger UI only in development, then mapping controller routes and blocking in Run until
 * shutdown.
 */
using WebApplication1.Services;
using WebApplication1.Services.Interfaces;

class Program
{
    static void  Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Services.AddControllers();
        builder.Services.AddEndpointsApiExplorer();
        builder.Services.AddSwaggerGen();
        // Scoped, so each request gets its own TesteService instance.
        builder.Services.AddScoped<ITesteService, TesteService>();

        var app = builder.Build();

        // Configure the HTTP request pipeline.
        if (app.Environment.IsDevelopment())
        {
            app.UseSwagger();
            app.UseSwaggerUI();
        }

        app.UseHttpsRedirection();
        app.UseAuthorization();

        app.MapControllers();

        app.Run();
    }
}
