-- The least data the jobs need. Ids below 1000; new rows get ids from 1000 on (schema.sql).
-- User admin, password admin (MD5 in usuario.senha).

insert into pais (id_pais, nome, id_ibge) values (1, 'Brasil', '1058');
insert into uf (uf, nome, id_ibge, fundo_pobreza, id_pais) values ('RS', 'Rio Grande do Sul', '43', 0, 1);
insert into cidade (id_cidade, nome, id_ibge, uf) values (1, 'Caxias do Sul', '4305108', 'RS');

insert into empresa (id_empresa, nome) values (1, 'Restaurante Modelo');

insert into filial (id_filial, codigo_filial, razao_social, nome_fantasia, apelido, cnpj, ie, logradouro, endereco_numero,
    bairro, cep, fone1_ddd, fone1_numero, email, id_perfil_sped, tipo_atividade, cnpj_portal,
    hora_atendimento_inicio, hora_atendimento_fim, id_empresa, id_cidade)
values (1, 1, 'Restaurante Modelo Ltda', 'Restaurante Modelo', 'Matriz', '11222333000181', 'ISENTO', 'Rua Sinimbu', '100',
    'Centro', '95020000', '54', '32220000', 'contato@restaurante.example', 0, 0, false,
    '08:00', '23:00', 1, 1);

insert into configuracao_filial (id_filial, alterna_preco_varejo_atacado, email_nfe_automatico, consultar_num_serie_pdv,
    aliquota_servico, ultimo_nsu_nfe_destinada, integrar_forca_vendas, controlar_estoque_pdv, login_inicial,
    habilitar_controle_mesas, percentual_taxa_servico, gerar_numero_comandas, imprimir_fechamento_concluir,
    numero_maximo_comanda, local_entrega_automatico_delivery, imprimir_delivery_fechamento)
values (1, false, false, false, 0, 0, false, false, false, true, 10, false, false, 0, 0, false);

insert into usuario (id_usuario, login, nome, ativo, senha, id_perfil_usuario, vendedor, email, tecnico, id_filial_trabalho)
values (1, 'admin', 'Administrador', true, md5('admin'), 1, true, 'admin@restaurante.example', false, 1);
insert into usuario_filial (id_usuario, id_filial) values (1, 1);

-- Profile 1 holds every permission the screens check.
insert into permissao_acesso_perfil_usuario (id_perfil_usuario, id_permissao_acesso, id_valor_permissao_acesso)
select 1, p, 1 from unnest(array['14.5', '14.12', '49.2', '49.3', '49.4', '49.5', '49.6', '49.7', '49.8']) p;

-- Branch settings, users' printers per sector (issue 3): scales, printers, sectors (one inactive), a second user.
insert into balancas (id_balanca, descricao, url, codigo) values (31, 'Balança do balcão', 'http://127.0.0.1:8090/balanca', 1);
insert into impressoras (id_impressora, descricao, nome_impressora, porta, endereco_rede, tipo_comunicacao, modelo_impressora, principal)
values (31, 'Impressora da cozinha', 'Cozinha', '', '', 'Mapeada', 'NaoDefinada', false),
       (32, 'Impressora do caixa', 'Caixa', '', '', 'Mapeada', 'NaoDefinada', true);
insert into setor (id_setor, nome, ativo, id_impressora, id_filial)
values (31, 'Cozinha', true, 31, 1), (32, 'Bar', true, 32, 1), (33, 'Confeitaria', false, 31, 1);
insert into usuario (id_usuario, login, nome, ativo, senha, id_perfil_usuario, vendedor, email, tecnico, id_filial_trabalho)
values (31, 'garcom', 'Garçom', true, md5('garcom'), 1, true, 'garcom@restaurante.example', false, 1);
insert into usuario_filial (id_usuario, id_filial) values (31, 1);

-- Tables, table map, sectors and the sector item board (issue 4): tables, a product for each sector of issue 3,
-- an open tab with items on table 1.
insert into mesa (id_mesa, codigo_mesa, descricao, cor, situacao, observacao, ativa, id_filial)
values (41, 1, 'Mesa 1', '', 'Livre', '', true, 1), (42, 2, 'Mesa 2', '', 'Livre', '', true, 1), (43, 3, 'Varanda', '', 'Livre', '', true, 1);
insert into hierarquia_produto (id_hierarquia_produto, nome, sequencia, id_loja_virtual, situacao_loja_virtual, quantidade_partes, integrar, id_setor)
values ('41', 'Pratos', 1, 0, 'NaoIntegrado', 1, true, 31), ('42', 'Bebidas', 2, 0, 'NaoIntegrado', 1, true, 32);
insert into produto (id_produto, nome, situacao, id_usuario_cadastro, data_hora_cadastro, tipo_variacao, preco_custo, preco_aquisicao,
    preco_venda, preco_venda_atacado, tributacao_pis_diferenciada, aliquota_pis, tributacao_cofins_diferenciada, aliquota_cofins,
    id_situacao_tributaria_ipi, aliquota_ipi, origem_produto, tipo_item, valor_energetico, valor_energetico_percentual,
    quantidade_carboidratos, quantidade_carboidratos_percentual, quantidade_proteinas, quantidade_proteinas_percentual,
    quantidade_gorduras_totais, quantidade_gorduras_totais_percentual, quantidade_gorduras_saturadas,
    quantidade_gorduras_saturadas_percentual, quantidade_gorduras_trans, quantidade_gorduras_trans_percentual,
    quantidade_fibra_alimentar, quantidade_fibra_alimentar_percentual, quantidade_sodio, quantidade_sodio_percentual,
    dias_validade, mva_interno, mva_externo, integrar_tablet, id_loja_virtual, percentual_reducao_bc_icms, enviar_balanca,
    id_hierarquia_produto)
values (41, 'Filé à parmegiana', 1, 1, '2026-01-01', 0, 20, 20, 45, 45, false, 0, false, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0,
        0, 0, 0, 0, 0, 0, 0, 0, 0, true, 0, 0, false, '41'),
       (42, 'Suco de laranja', 1, 1, '2026-01-01', 0, 3, 3, 8, 8, false, 0, false, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0,
        0, 0, 0, 0, 0, 0, 0, 0, 0, true, 0, 0, false, '42');
insert into produto_variacao (id_produto, id_variacao, nome, situacao, integracao_loja_virtual, situacao_loja_virtual, id_loja_virtual)
values (41, 1, 'Diversos', 1, false, 'NaoIntegrado', 0), (42, 1, 'Diversos', 1, false, 'NaoIntegrado', 0);
insert into pre_venda (id_pre_venda, data_hora_cadastro, situacao, nsu, codigo_localizador, cpf_cnpj_entidade_cliente,
    situacao_replicacao_multiloja, entregue, id_filial, id_usuario_cadastro, id_mesa)
values (41, now(), 1, 41, '41', '', 0, false, 1, 1, 41);
insert into item_pre_venda (id_item_pre_venda, id_produto, id_variacao, codigo_sinonimo, sigla_unidade_logistica_secundaria,
    quantidade_secundaria, sigla_unidade_logistica, quantidade_primaria, valor_unitario_bruto, valor_unitario_liquido,
    valor_total_liquido, id_usuario_vendedor, id_pre_venda, cancelado, nome_completo_item, imprimir, entregue, situacao,
    numero_serie, sequencia)
values (41, 41, 1, '', 'UN', 0, 'UN', 1, 45, 45, 45, 1, 41, false, 'Filé à parmegiana', true, false, 'Aberto', '', 0),
       (42, 42, 1, '', 'UN', 0, 'UN', 2, 8, 8, 16, 1, 41, false, 'Suco de laranja', true, false, 'Aberto', '', 0);

-- Clientes e parâmetros de relatório: the point-of-sale groups the report parameters offer.
insert into ponto_venda_grupo (id_ponto_venda_grupo, descricao) values (1, 'Salão'), (2, 'Delivery');
-- Tabs (comanda) and printing (issue 5): printers and sectors, product menu, add-ons, classifications, scale labels;
-- a second branch (100) that numbers its tabs (at most 3), charges 10 % service and prints the bill with the
-- sector tickets, its tables and its seller, whose own printer for bills is comanda_caixa; a seller without permissions.
insert into impressoras (id_impressora, descricao, nome_impressora, tipo_comunicacao, modelo_impressora, principal) values
    (100, 'Cozinha (comandas)', 'comanda_cozinha', 'Mapeada', 'NaoDefinada', false),
    (101, 'Bar (comandas)', 'comanda_bar', 'Mapeada', 'NaoDefinada', false),
    (102, 'Caixa (comandas)', 'comanda_caixa', 'Mapeada', 'NaoDefinada', false);
insert into setor (id_setor, nome, ativo, id_impressora, id_filial) values
    (100, 'Pizzaria', true, 100, 100), (101, 'Copa', true, 101, 100);

insert into unidade_medida (id_unidade_medida, sigla, nome, casas_decimais, unidade_primaria) values
    (100, 'UN', 'Unidade', 0, true), (101, 'KG', 'Quilograma', 3, false), (102, 'PZ', 'Pizza', 2, false);
insert into hierarquia_produto (id_hierarquia_produto, nome, id_hierarquia_produto_pai, sequencia, id_loja_virtual,
    situacao_loja_virtual, cor_padrao_hierarquia, cor_padrao_texto_hierarquia, quantidade_partes, integrar, id_setor) values
    ('100', 'Pizzas', null, 1, 0, 'NaoIntegrado', '#C0392B', '#FFFFFF', 3, true, 100),
    ('101', 'Refrigerantes', null, 2, 0, 'NaoIntegrado', '#2980B9', '#FFFFFF', 0, true, 101),
    ('102', 'Frios', null, 3, 0, 'NaoIntegrado', '#F1C40F', '#000000', 0, true, 100),
    ('103', 'Pizzas salgadas', '100', 1, 0, 'NaoIntegrado', '#E74C3C', '#FFFFFF', 3, true, 100),
    ('104', 'Adicionais', null, 4, 0, 'NaoIntegrado', '#7F8C8D', '#FFFFFF', 0, false, 100);
insert into produto (id_produto, nome, situacao, id_usuario_cadastro, data_hora_cadastro, tipo_variacao, preco_custo,
    preco_aquisicao, preco_venda, preco_venda_atacado, tributacao_pis_diferenciada, aliquota_pis,
    tributacao_cofins_diferenciada, aliquota_cofins, id_situacao_tributaria_ipi, aliquota_ipi, origem_produto, tipo_item,
    valor_energetico, valor_energetico_percentual, quantidade_carboidratos, quantidade_carboidratos_percentual,
    quantidade_proteinas, quantidade_proteinas_percentual, quantidade_gorduras_totais, quantidade_gorduras_totais_percentual,
    quantidade_gorduras_saturadas, quantidade_gorduras_saturadas_percentual, quantidade_gorduras_trans,
    quantidade_gorduras_trans_percentual, quantidade_fibra_alimentar, quantidade_fibra_alimentar_percentual,
    quantidade_sodio, quantidade_sodio_percentual, dias_validade, mva_interno, mva_externo, integrar_tablet,
    id_loja_virtual, percentual_reducao_bc_icms, enviar_balanca, id_unidade_medida, id_hierarquia_produto)
select id, nome, 1, 1, '2026-01-01', 0, 0, 0, preco, preco, false, 0, false, 0, 0, 0, 0, 0,
    0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, true, 0, 0, false, unidade, hierarquia
from (values (100, 'Pizza Calabresa', 60.00, 102, '103'), (101, 'Pizza Marguerita', 54.00, 102, '103'),
             (102, 'Pizza Portuguesa', 57.00, 102, '103'), (103, 'Refrigerante Lata', 6.50, 100, '101'),
             (104, 'Queijo Colonial', 40.00, 101, '102'), (105, 'Borda Catupiry', 8.00, 100, '104'))
    as p (id, nome, preco, unidade, hierarquia);
insert into produto_variacao (id_produto, id_variacao, nome, situacao, integracao_loja_virtual, situacao_loja_virtual, id_loja_virtual)
select id_produto, 1, case when id_produto = 100 then 'Grande' else 'Diversos' end, 1, false, 'NaoIntegrado', 0
from produto where id_produto between 100 and 105;
insert into produto_sinonimo (id_produto, codigo_barras, id_variacao, sigla_unidade_logistica, id_usuario_cadastro, data_hora_cadastro) values
    (100, '789100000100', 1, 'PZ', 1, '2026-01-01'), (101, '789100000101', 1, 'PZ', 1, '2026-01-01'),
    (102, '789100000102', 1, 'PZ', 1, '2026-01-01'), (103, '7891000001038', 1, 'UN', 1, '2026-01-01'),
    (104, '104', 1, 'KG', 1, '2026-01-01'), (105, '789100000105', 1, 'UN', 1, '2026-01-01');
insert into produto_insumo (id_produto, id_produto_insumo, id_variacao_insumo, quantidade, tipo_insumo, permite_multiplo) values
    (100, 105, 1, 1, 2, false), (101, 105, 1, 1, 2, false);
insert into classificacao_produto (id_classificacao, descricao, inativo) values (100, 'Preparo', false);
insert into item_classificacao_produto (id_item, descricao, inativo, id_classificacao) values
    (100, 'Sem cebola', false, 100), (101, 'Bem passada', false, 100);
insert into produto_classificacao (id_produto_classificacao, id_produto, id_classificacao, id_item_classificacao) values
    (100, 100, 100, 100), (101, 100, 100, 101);

-- Scale labels: 13 digits, "2", the product code in 4 digits, 2 digits, the weight in grams (or the total price in
-- cents) in 5 digits, a check digit.
insert into parametros_gerais_sistema (chave, identificador_produto_pesavel, caracteres_codigo_produto_balanca,
    tipo_informacao_etiqueta_balanca, solicitar_backup_ao_fechar, integracao_loja_virtual_macro)
values (1, 2, 4, 1, false, false);


insert into filial (id_filial, codigo_filial, razao_social, nome_fantasia, apelido, cnpj, ie, logradouro, endereco_numero,
    bairro, cep, fone1_ddd, fone1_numero, email, id_perfil_sped, tipo_atividade, cnpj_portal, id_empresa, id_cidade)
values (100, 100, 'Restaurante Modelo Ltda', 'Restaurante Modelo Centro', 'Centro', '11222333000262', 'ISENTO', 'Rua Os 18 do Forte',
    '200', 'Centro', '95020000', '54', '32220100', 'centro@restaurante.example', 0, 0, false, 1, 1);
insert into configuracao_filial (id_filial, alterna_preco_varejo_atacado, email_nfe_automatico, consultar_num_serie_pdv,
    aliquota_servico, ultimo_nsu_nfe_destinada, integrar_forca_vendas, controlar_estoque_pdv, login_inicial,
    habilitar_controle_mesas, percentual_taxa_servico, gerar_numero_comandas, imprimir_fechamento_concluir,
    numero_maximo_comanda, local_entrega_automatico_delivery, imprimir_delivery_fechamento)
values (100, false, false, false, 0, 0, false, false, false, false, 10, true, true, 3, 0, false);
insert into usuario (id_usuario, login, nome, ativo, senha, id_perfil_usuario, vendedor, email, tecnico, id_filial_trabalho)
values (100, 'atendente', 'Atendente Centro', true, md5('atendente'), 1, true, 'atendente@restaurante.example', false, 100);
insert into usuario_filial (id_usuario, id_filial) values (100, 100);
insert into usuario_impressora (id_usuario_impressora, principal, id_setor, id_impressora, id_usuario) values (100, true, null, 102, 100);
insert into mesa (id_mesa, codigo_mesa, descricao, cor, situacao, ativa, id_filial) values
    (100, 100, 'Mesa 100', '#FFFFFF', 'Livre', true, 100), (101, 101, 'Mesa 101', '#FFFFFF', 'Livre', false, 100),
    (102, 102, 'Mesa 102', '#FFFFFF', 'Livre', true, 100), (103, 103, 'Mesa 103', '#FFFFFF', 'Livre', true, 100);
insert into usuario (id_usuario, login, nome, ativo, senha, id_perfil_usuario, vendedor, email, tecnico, id_filial_trabalho)
values (101, 'auxiliar', 'Auxiliar', true, md5('auxiliar'), 100, true, 'auxiliar@restaurante.example', false, 1);

-- Tab query and transfers (issue 6): branch 600 (seller signed in on opening, 10 % service) with its cashier
-- caixa/caixa (every permission), a customer, tables 600-604 (603 inactive) and, on 2026-01-10, tabs in each
-- situation: two open ones on table 600 (one with a cancelled item), a concluded, a paid and a cancelled one.
insert into filial (id_filial, codigo_filial, razao_social, nome_fantasia, apelido, cnpj, ie, logradouro, endereco_numero,
    bairro, cep, fone1_ddd, fone1_numero, email, id_perfil_sped, tipo_atividade, cnpj_portal, id_empresa, id_cidade)
values (600, 600, 'Restaurante Modelo Ltda', 'Restaurante Modelo Praia', 'Praia', '11222333000343', 'ISENTO', 'Avenida Beira Mar',
    '600', 'Praia', '95020000', '54', '32220600', 'praia@restaurante.example', 0, 0, false, 1, 1);
insert into configuracao_filial (id_filial, alterna_preco_varejo_atacado, email_nfe_automatico, consultar_num_serie_pdv,
    aliquota_servico, ultimo_nsu_nfe_destinada, integrar_forca_vendas, controlar_estoque_pdv, login_inicial,
    habilitar_controle_mesas, percentual_taxa_servico, gerar_numero_comandas, imprimir_fechamento_concluir,
    numero_maximo_comanda, local_entrega_automatico_delivery, imprimir_delivery_fechamento)
values (600, false, false, false, 0, 0, false, false, true, true, 10, false, false, 0, 0, false);
insert into usuario (id_usuario, login, nome, ativo, senha, id_perfil_usuario, vendedor, email, tecnico, id_filial_trabalho)
values (600, 'caixa', 'Caixa Praia', true, md5('caixa'), 1, true, 'caixa@restaurante.example', false, 600);
insert into usuario_filial (id_usuario, id_filial) values (600, 600);
insert into entidade (id_entidade, tipo_entidade, nome, data_hora_cadastro, logradouro, numero_endereco, bairro, complemento,
    cep, observacao, id_potencial, flag_fornecedor, flag_guia, flag_transportadora, flag_funcionario,
    situacao_replicacao_multiloja, limite_credito, fone1_ddd, fone1_numero, ativo, receber_email_promocao, celular_ddd,
    celular_numero, celular_whatsapp, horario_atendimento_inicio, horario_atendimento_fim, tempo_atendimento_profissional,
    cadastro_incompleto, id_loja_virtual, flag_profissional, flag_cliente, exibir_agenda, id_forca_vendas, valor_pontuacao,
    quantidade_pontos, valor_faixa_pontuacao, valor_sobra_acumulado, cobrar_juros_recebimento, cobrar_multa_recebimento,
    id_usuario_cadastro, id_cidade)
values (600, 'PessoaFisica', 'Marina Veranista', '2026-01-01', '', '', '', '', '', '', 0, false, false, false, false,
    0, 0, '54', '999990600', true, false, '54', '999990600', false, '00:00', '00:00', 0,
    false, 0, false, true, false, 0, 0, 0, 0, 0, false, false, 1, 1);
insert into mesa (id_mesa, codigo_mesa, descricao, cor, situacao, ativa, id_filial) values
    (600, 600, 'Mesa 600', '#FFFFFF', 'Ocupada', true, 600), (601, 601, 'Mesa 601', '#FFFFFF', 'Livre', true, 600),
    (602, 602, 'Mesa 602', '#FFFFFF', 'Livre', true, 600), (603, 603, 'Mesa 603', '#FFFFFF', 'Livre', false, 600),
    (604, 604, 'Mesa 604', '#FFFFFF', 'Livre', true, 600);
insert into pre_venda (id_pre_venda, data_hora_cadastro, situacao, nsu, codigo_localizador, cpf_cnpj_entidade_cliente,
    situacao_replicacao_multiloja, entregue, id_filial, id_usuario_cadastro, id_entidade_cliente, id_mesa)
values (600, '2026-01-10 12:00', 1, 600, '600', '', 0, false, 600, 600, 600, 600),
       (601, '2026-01-10 12:10', 2, 601, '601', '', 0, false, 600, 600, null, null),
       (602, '2026-01-10 12:20', 3, 602, '602', '', 0, false, 600, 600, null, null),
       (603, '2026-01-10 12:30', 4, 603, '603', '', 0, false, 600, 600, null, null),
       (604, '2026-01-10 12:40', 1, 604, '604', '', 0, false, 600, 600, null, 600);
insert into item_pre_venda (id_item_pre_venda, id_produto, id_variacao, codigo_sinonimo, sigla_unidade_logistica_secundaria,
    quantidade_secundaria, sigla_unidade_logistica, quantidade_primaria, valor_unitario_bruto, valor_unitario_liquido,
    valor_total_liquido, id_usuario_vendedor, id_pre_venda, cancelado, nome_completo_item, imprimir, entregue, situacao,
    numero_serie, sequencia)
select id, produto, 1, '', 'UN', 0, 'UN', quantidade, preco, preco, quantidade * preco, 600, comanda, cancelado, p.nome, false,
    false, 'Aberto', '', 0
from (values (600, 101, 2, 54.00, 600, false), (601, 100, 1, 60.00, 601, false), (602, 103, 2, 6.50, 602, false),
             (603, 102, 1, 57.00, 603, false), (604, 103, 1, 6.50, 604, false), (605, 100, 1, 60.00, 604, true))
    as i (id, produto, quantidade, preco, comanda, cancelado) join produto p on p.id_produto = i.produto;

-- Delivery orders (issue 7): a branch (700) that prints the receipt with the sector tickets and its user; a city;
-- customers with addresses and phones, one without an address; a carrier; card operators (credit with and without
-- days to the first due date, debit); customer 700's past orders: one finished with items and a cash payment, one
-- cancelled with its reason. Items come from the tab issue's menu (products 100 to 105).
insert into cidade (id_cidade, nome, id_ibge, uf) values (700, 'Farroupilha', '4307708', 'RS');
insert into filial (id_filial, codigo_filial, razao_social, nome_fantasia, apelido, cnpj, ie, logradouro, endereco_numero,
    bairro, cep, fone1_ddd, fone1_numero, email, id_perfil_sped, tipo_atividade, cnpj_portal, id_empresa, id_cidade)
values (700, 700, 'Restaurante Modelo Ltda', 'Restaurante Modelo Delivery', 'Delivery', '11222333000343', 'ISENTO', 'Rua Pinheiro Machado',
    '700', 'Centro', '95020000', '54', '32220700', 'delivery@restaurante.example', 0, 0, false, 1, 1);
insert into configuracao_filial (id_filial, alterna_preco_varejo_atacado, email_nfe_automatico, consultar_num_serie_pdv,
    aliquota_servico, ultimo_nsu_nfe_destinada, integrar_forca_vendas, controlar_estoque_pdv, login_inicial,
    habilitar_controle_mesas, percentual_taxa_servico, gerar_numero_comandas, imprimir_fechamento_concluir,
    numero_maximo_comanda, local_entrega_automatico_delivery, imprimir_delivery_fechamento)
values (700, false, false, false, 0, 0, false, false, false, false, 0, false, false, 0, 0, true);
insert into usuario (id_usuario, login, nome, ativo, senha, id_perfil_usuario, vendedor, email, tecnico, id_filial_trabalho)
values (700, 'delivery', 'Atendente Delivery', true, md5('delivery'), 1, true, 'delivery@restaurante.example', false, 700);
insert into usuario_filial (id_usuario, id_filial) values (700, 700);

insert into entidade (id_entidade, tipo_entidade, nome, data_hora_cadastro, logradouro, numero_endereco, bairro, complemento, cep,
    site, observacao, id_potencial, flag_fornecedor, flag_guia, flag_transportadora, flag_funcionario, situacao_replicacao_multiloja,
    limite_credito, flag_contador, num_insc_crc, fone1_ddd, fone1_numero, fone_comercial_ddd, fone_comercial_numero, email_principal,
    ativo, receber_email_promocao, celular_ddd, celular_numero, celular_whatsapp, horario_atendimento_inicio, horario_atendimento_fim,
    tempo_atendimento_profissional, cadastro_incompleto, id_loja_virtual, flag_profissional, flag_cliente, exibir_agenda,
    id_forca_vendas, valor_pontuacao, quantidade_pontos, valor_faixa_pontuacao, valor_sobra_acumulado, cobrar_juros_recebimento,
    cobrar_multa_recebimento, id_usuario_cadastro, id_cidade)
select id, tipo, nome, '2026-01-01', logradouro, numero, bairro, '', cep, '', '', 1, false, false, transportadora, false, 0, 0, false, '',
    '54', fone, '', '', '', true, false, '54', celular, false, '00:00', '00:00', 0, false, 0, false, not transportadora, false, 0, 0, 0, 0, 0,
    false, false, 1, cidade
from (values (700, 'PessoaFisica', 'Maria Entrega', 'Rua Garibaldi', '710', 'Exposição', '95084000', '32217001', '991170001', false, 1),
             (701, 'PessoaFisica', 'Joao Sem Endereco', '', '', '', '', '32217011', '991170011', false, 1),
             (702, 'PessoaJuridica', 'Motoboy Expresso', 'Rua Feijó Júnior', '720', 'São Pelegrino', '95034000', '32217002', '', true, 700))
    as e (id, tipo, nome, logradouro, numero, bairro, cep, fone, celular, transportadora, cidade);
insert into pessoa_fisica (id_entidade, cpf, rg, sexo, ie, indicador_ie) values (700, '', '', 2, '', 0), (701, '', '', 1, '', 0);

insert into operadora_cartao (id_operadora_cartao, nome, nome_rede, tipo_transacao, quantidade_dias_primeiro_venc, taxa_adm_operadora,
    codigo_nota_fiscal, ativa, padrao) values
    (700, 'Visa Crédito', 'Cielo', 0, 15, 2.5, '', true, true), (701, 'Elo Crédito', 'Cielo', 0, 0, 2.5, '', true, false),
    (702, 'Visa Débito', 'Cielo', 1, 1, 1.5, '', true, true), (703, 'Diners', 'Cielo', 0, 30, 4, '', false, false);

insert into pedido_venda (id_pedido_venda, tipo_frete, valor_frete, codigo_pedido_cliente, data_previsao_entrega_inicial,
    data_previsao_entrega_final, data_previsao_faturamento, observacao, situacao, data_hora_geracao, operacao, nome_cliente_orcamento,
    nome_contato_cliente_orcamento, cpf_cliente_orcamento, cnpj_cliente_orcamento, ie_cliente_orcamento, logradouro_cliente_orcamento,
    numero_endereco_cliente_orcamento, bairro_cliente_orcamento, complemento_cliente_orcamento, cep_cliente_orcamento,
    id_cidade_cliente_orcamento, fone_ddd_cliente_orcamento, fone_numero_cliente_orcamento, celular_ddd_cliente_orcamento,
    celular_numero_cliente_orcamento, email_cliente_orcamento, nsu, hash_md5, situacao_impressao, situacao_cancelamento,
    motivo_cancelamento, codigo_loja_virtual, origem_pedido_venda, cliente_consumidor_final, situacao_entrega, id_entidade_cliente,
    id_entidade_transportadora, id_usuario_geracao, id_filial_venda)
select id, 2, 0, '', dia::date, dia::date, dia::date, '', situacao, dia, 2, 'Maria Entrega', '', '', '', '', 'Rua Garibaldi', '710', 'Exposição', '',
    '95084000', 1, '', '', '', '', '', nsu, '', true, cancelamento, motivo, 0, 'Delivery', true, entrega, 700, 702, 700, 700
from (values (700, timestamp '2026-02-10 19:30', 5, 1, 0, null, 'Entregue'),
             (701, timestamp '2026-02-11 20:00', 6, 2, 1, 'Cliente desistiu', 'EmSeparacao'))
    as p (id, dia, situacao, nsu, cancelamento, motivo, entrega);
insert into item_pedido_venda (id_pedido_venda, sequencia_item, valor_unitario, observacao, valor_unitario_com_desconto,
    valor_unitario_liquido_tributavel, cancelado, hash_md5, valor_total_custos, percentual_desconto, sequencia_agrupamento, id_produto)
values (700, 1, 60, '', 60, 60, false, '', 0, 0, 1, 100), (700, 2, 6.5, '', 6.5, 6.5, false, '', 0, 0, 2, 103);
insert into grade_pedido_venda (id_pedido_venda, id_produto, id_variacao, sequencia_item, quantidade, quantidade_original,
    quantidade_entrega, sigla_unidade_logistica, quantidade_tributavel, sigla_unidade_logistica_tributavel, situacao_entrega,
    valor_total_bruto, valor_total_liquido, valor_total_tributavel, valor_total_descontos, sequencia_agrupamento)
values (700, 100, 1, 1, 1, 1, 0, 'PZ', 1, 'PZ', 'Entregue', 60, 60, 60, 0, 1),
       (700, 103, 1, 2, 2, 2, 0, 'UN', 2, 'UN', 'Entregue', 13, 13, 13, 0, 2);
insert into pagamento_pedido_venda (id_pagamento_pedido_venda, indicador_pagamento, meio_pagamento, valor_pagamento,
    cnpj_credenciadora_cartao, codigo_autorizacao, gerar_fatura_nf, pago, id_pedido_venda)
values (700, 'PagamentoAvista', 1, 73, '', '', false, true, 700);
