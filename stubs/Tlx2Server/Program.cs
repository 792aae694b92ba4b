// Tlx2Server: a small stand-in for the telegram server that the three Avalonia clients call
// (GarbeTec admin, TlxKSSARM archive, TeltaLin operator workstation). It keeps its data in memory,
// seeded from seed.json, and listens on http://127.0.0.1:5080 unless --urls is given.
Tlx2Server.StubServer.Create(args).Run();
