// Stand-in for the two servers the phone app talks to:
//  - the report server, which the app reaches at http://{Configuracao.Servidor}:{Configuracao.Porta}
//    (/api/Loja, /api/Mensagem, /api/Ticket, /api/Meta, ...);
//  - the sign-in service at the EnderecosAPI addresses (http://www.vendor.example/Autenticador/api/login
//    and .../api/Usuario), reached through the proxy setting http_proxy=http://127.0.0.1:5080.
// Every answer is computed from the request and dados.json (beside the program).
// Start: dotnet run --project stubs/Servidor            (listens on http://127.0.0.1:5080)
//        dotnet run --project stubs/Servidor --urls http://127.0.0.1:6000
// Tests: var app = Servidor.ServidorStandIn.Criar(new[] { "--urls", "http://127.0.0.1:0" }); await app.StartAsync();

Servidor.ServidorStandIn.Criar(args).Run();
